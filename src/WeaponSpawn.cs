using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Equips the sword prefab from Resources path FolderName/selectionIndex under spawnPoints, then
/// removes one child of this object.
/// </summary>
public class WeaponSpawn : MonoBehaviour {

	public Transform spawnPoints;

	public string FolderName;

	public static int selectionIndex;
	
	public SelectButton SelectButtonScript;

	private int oldModelIndex;

	public List<GameObject> models;



	// Use this for initialization
	void Start () {

		//Load Save to spawn weapon

		selectionIndex = PlayerPrefs.GetInt ("SelectedWeapon");

		//Spawn weaopon

		WeaponSpawndFunktion ();

		//Find the SelectButtonScript
		GameObject inventory = GameObject.FindGameObjectWithTag("Inventory");
		SelectButtonScript = inventory != null ? inventory.GetComponent<SelectButton>() : null;
		
		// Registration lets SelectButton respawn this weapon; without an "Inventory" object none
		// happens.
		if (SelectButtonScript != null) {
			SelectButtonScript.WeaponSpawnScript = this;
		}
	}



	//destroy the other weapons
	void Container (){
		
		// Children are collected fresh each call.
		models = new List<GameObject>();
		foreach (Transform child in transform){
			models.Add(child.gameObject);
		}
		
		// oldModelIndex stays 0, so the first child goes. Zero children throws on the index.
		Destroy (models[oldModelIndex]);

		models.RemoveAt(oldModelIndex);
	}

	//spawn weapon
	public void WeaponSpawndFunktion(){
		
		// Loads by index, e.g. 3 loads FolderName/3. A missing prefab makes Instantiate throw.
		GameObject weapon = Instantiate (Resources.Load (FolderName + "/"+selectionIndex, typeof(GameObject))) as GameObject;

		weapon.transform.parent = spawnPoints.transform;
		// Set after parenting so the world pose matches the spawn point.
		weapon.transform.position = spawnPoints.position;
		weapon.transform.rotation = spawnPoints.rotation;

		Container ();
	}


}
