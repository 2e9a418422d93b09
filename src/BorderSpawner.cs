using UnityEngine;


/// <summary>
/// Spawns up to 15 border walls from LevelManager.serializedBorder, one per Borderposition slot.
/// </summary>
public class BorderSpawner : MonoBehaviour {

	LevelManager manager;

	public Transform[] Borderposition = new Transform[15];

	GameObject[] WallPrefabs = new GameObject[15];
	GameObject ExitPrefab;

	string[] WallMaterial = new string[15];
	string[] WallTypes = new string[15];


	void Start () {
		manager = GameObject.FindGameObjectWithTag ("LevelManager").GetComponent <LevelManager>();
		
		// The bound is 15 from WallPrefabs, so serializedBorder and Borderposition need at least
		// 15 entries.
		for (int i = 0; i < WallPrefabs.Length; i++) {
			
			WallMaterial[i] = manager.serializedBorder[i].myWallMaterial.ToString();
			
			WallTypes [i] = manager.serializedBorder[i].myWallTyp.ToString();
			
			
			//load the option for wall material and wall typ
			if(WallTypes[i] != "None" && WallMaterial[i] != "None"){
				
				// Enum names form the path, e.g. Stone and Door load "Wall/Stone/Door". Renaming a
				// value breaks the lookup.
				WallPrefabs[i] = Resources.Load ("Wall/"+ WallMaterial[i]+"/"+WallTypes[i], typeof(GameObject))as GameObject;
				Instantiate (WallPrefabs[i], Borderposition [i].transform.position, Borderposition [i].transform.rotation);
				
				//Spawn the wall exit
				ExitPrefab = Resources.Load ("Wall/Goal", typeof(GameObject)) as GameObject;
			
				if(manager.serializedBorder[i].Exit){
					
					// The goal is placed at the same spot as the wall.
					Instantiate (ExitPrefab, Borderposition [i].transform.position, Borderposition [i].transform.rotation);
				
				}
			}
		}
	}
}
