/*
 * On start, loads the prefab named by the saved LevelName preference from Resources and
 * instantiates it, then spawns the shared Areal prefab at ArealPosition's position and rotation.
 */
using UnityEngine;

public class LoadLevelManager : MonoBehaviour 
{

	public GameObject LevelManager;
	public string LevelName;
	public GameObject Areal;
	public Transform ArealPosition;

	// Use this for initialization
	void Start () {
		
		LevelName = PlayerPrefs.GetString("LevelName");
		LevelManager = Resources.Load("ArealAndLevelmanager/"+ LevelName,typeof(GameObject)) as GameObject;
		Instantiate(LevelManager);

		Areal = Resources.Load("ArealAndLevelmanager/Areal",typeof(GameObject)) as GameObject;
		Instantiate(Areal, ArealPosition.transform.position, ArealPosition.transform.rotation);
	}


}
