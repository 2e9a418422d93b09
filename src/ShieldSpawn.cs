using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Equips the shield prefab from Resources path FolderName/selectionIndex under spawnPoints, then
/// removes one child of this object.
/// </summary>
public class ShieldSpawn : MonoBehaviour {
	
	public Transform spawnPoints;
	
	public string FolderName;
	
	public static int selectionIndex;
	
	public SelectButton SelectButtonScript;

	private int oldModelIndex;

	public List<GameObject> models;



	// Use this for initialization
	void Start () {

		//Load Save to spawn weapon
		
		selectionIndex = PlayerPrefs.GetInt ("SelectedShields");
		
		//Spawn weaopon
		
		WeaponSpawndFunktion ();
		
		//Find the SelectButtonScript
		GameObject inventory = GameObject.FindGameObjectWithTag("Inventory");
		SelectButtonScript = inventory != null ? inventory.GetComponent<SelectButton>() : null;
		
		// Registration lets SelectButton respawn this shield; without an "Inventory" object none
		// happens.
		if (SelectButtonScript != null) {
			SelectButtonScript.ShieldSpawnScript = this;
		}



	}



	//destroy the other weapons
	void Container (){
		
		// The list is rebuilt from the current children on every call.
		models = new List<GameObject>();
		foreach (Transform child in transform){
			models.Add(child.gameObject);
		}

		// oldModelIndex is never assigned, so it is 0 and the first child is removed. An empty
		// list throws here.
		Destroy (models[oldModelIndex]);

		models.RemoveAt(oldModelIndex);

	}

	//spawn weapon
	public void WeaponSpawndFunktion(){
		
		// Prefabs are named by index, e.g. index 2 loads FolderName/2. A missing prefab makes
		// Instantiate throw.
		GameObject weapon = Instantiate (Resources.Load (FolderName + "/"+selectionIndex, typeof(GameObject))) as GameObject;
		
		weapon.transform.parent = spawnPoints.transform;
		// World position and rotation are copied after parenting, so the model sits exactly on the
		// spawn point.
		weapon.transform.position = spawnPoints.position;
		weapon.transform.rotation = spawnPoints.rotation;
		
		Container ();
	}


}
