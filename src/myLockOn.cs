/*
 * Every frame, rescans all Enemy-tagged objects and stores the nearest one in closest.
 */
using UnityEngine;

public class myLockOn : MonoBehaviour {

	public GameObject closest;

	public GameObject[] gos;

	void Start () {
		
	}
	// Update is called once per frame
	void Update () 
	{

		FindClosestEnemy();
	
	}

	void FindClosestEnemy () 
	{
		gos = GameObject.FindGameObjectsWithTag("Enemy"); 
		// Starting at infinity lets the first enemy win, and squared distances sort the same as
		// real ones. With no enemies, closest keeps its previous value.
		float distance = Mathf.Infinity; 
		Vector3 position = transform.position; 
		foreach (GameObject go in gos) 
		{ 
			Vector3 diff = (go.transform.position - position); 
			float curDistance = diff.sqrMagnitude; 
			if (curDistance < distance) {
				closest = go; 
				distance = curDistance; 
			} 
		}
	}
}
