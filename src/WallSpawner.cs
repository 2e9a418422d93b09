/*
 * Builds one maze cell from the LevelManager node at index cellNumber by loading wall, exit,
 * obstacle, spawner, random-object and fence prefabs from Resources by path and instantiating
 * them. Walls use the two Wallposition slots, and everything else spawns at SpawnerPosition. An
 * obstacle rules out the enemy spawner and the random object for that cell, while exits and fences
 * are placed either way.
 */
using UnityEngine;

public class WallSpawner : MonoBehaviour {

	private LevelManager manager;
	public int cellNumber;
	public Transform[] Wallposition = new Transform[2];
	private GameObject[] WallPrefabs = new GameObject[2];
	private string[] WallTypes = new string[2];
	private GameObject ExitPrefab;
	private string WallMaterial;
	private GameObject EnemySpawner;
	public Transform SpawnerPosition;
	private GameObject currentObject; 
	private GameObject currentObstacle; 
	public GameObject currentFence; 
	private string[] RandomObjectsnames =
	{
		"Rock5","Rock6","City_build2","City_build3","City_build4","City_build5","City_build6","City_tawern","City_warehouse","Market_1","wall_small_group1","wall_small_group2"
	};
	private string[] RandomObstaclesnames =
	{
		"1","2","3","4"
	};
	private string[] RandomFencenames =
	{
		"1","2","3"
	};

	// Use this for initialization
	void Start ()
	{
		
		// Needs an object tagged LevelManager to exist when Start runs, or the lookup fails before
		// anything is spawned.
		manager = GameObject.FindGameObjectWithTag("LevelManager").GetComponent<LevelManager>();

		WallMaterial = manager.serializedNodes[cellNumber].myWallMaterial.ToString();

		// A wall material of None skips both slots; otherwise each slot whose type is not None
		// loads the prefab at Wall/<material>/<type>.
		if(WallMaterial != "None")
		{
			// The loop bound is WallPrefabs.Length (2), so Wallposition and serializedWalls need
			// at least two entries.
			for(int i = 0; i < WallPrefabs.Length; i++)
			{
				WallTypes[i] = manager.serializedNodes[cellNumber].serializedWalls[i].myWallTyp.ToString();
				if(WallTypes[i] != "None")
				{
					WallPrefabs[i] = Resources.Load("Wall/"+ WallMaterial +"/"+ WallTypes[i],typeof(GameObject)) as GameObject;
					Instantiate(WallPrefabs[i], Wallposition[i].transform.position, Wallposition[i].transform.rotation);
				}
			}
		}

		ExitPrefab = Resources.Load("Wall/Goal",typeof(GameObject)) as GameObject;

		// Exits are checked for each slot even when the wall material is None.
		for(int i = 0; i < WallPrefabs.Length; i++)
		{
			if(manager.serializedNodes[cellNumber].serializedWalls[i].Exit)
			{
				Instantiate(ExitPrefab, Wallposition[i].transform.position, Wallposition[i].transform.rotation);
			}
		}
			
		if(manager.serializedNodes[cellNumber].UseObstacle)
		{
			// Random.Range with int arguments excludes the upper bound, giving indices 0 to 3.
			int randomObstacle = Random.Range(0,RandomObstaclesnames.Length);

			currentObstacle = Resources.Load("Obstacles/"+ RandomObstaclesnames[randomObstacle],typeof(GameObject)) as GameObject;
			Instantiate(currentObstacle, SpawnerPosition.transform.position, SpawnerPosition.transform.rotation);
		}

		if(!manager.serializedNodes[cellNumber].UseObstacle)
		{
			if(manager.serializedNodes[cellNumber].UseEnemySpawner)
			{
				// The spawner prefab is chosen by cell index, so cellNumber 7 loads
				// Spawner/Spawner7.
				EnemySpawner = Resources.Load("Spawner/Spawner" + cellNumber.ToString() ,typeof(GameObject)) as GameObject;
				Instantiate(EnemySpawner, SpawnerPosition.transform.position, SpawnerPosition.transform.rotation);
			}
		}

		if(manager.serializedNodes[cellNumber].RandomObjects && !manager.serializedNodes[cellNumber].UseObstacle)
		{
			int randomNumber = Random.Range(0,RandomObjectsnames.Length);

			currentObject = Resources.Load("RandomArealObjects/"+ RandomObjectsnames[randomNumber],typeof(GameObject)) as GameObject;
			Instantiate(currentObject, SpawnerPosition.transform.position, SpawnerPosition.transform.rotation);
		}

		if(manager.serializedNodes[cellNumber].UseFence)
		{
			int randomFence = Random.Range(0,RandomFencenames.Length);


			currentFence = Resources.Load("Fence/"+ RandomFencenames[randomFence],typeof(GameObject)) as GameObject;
			Instantiate(currentFence, SpawnerPosition.transform.position, SpawnerPosition.transform.rotation);
		}
	}
}
