/*
 * Each frame finds the nearest object tagged Enemy and turns this object's forward axis toward it,
 * by at most speed radians per second.
 */
using UnityEngine;

public class CameraRotate : MonoBehaviour 
{
	public Transform target;
	public float speed;
	public GameObject closest;
	public GameObject[] gos;

	void Update()
	{
		
		FindClosestEnemy();
		RotateToEnemy();

	}

	/// <summary>
	/// Squared distances keep the same order as true distances without a square root. When no Enemy
	/// exists, closest is not cleared, so it keeps the previous pick.
	/// </summary>
	void FindClosestEnemy()
	{
		gos = GameObject.FindGameObjectsWithTag ("Enemy");                                           //Alle Gegner in der Szene Suchen 
		float distance = Mathf.Infinity;

		Vector3 position = transform.position;

		foreach (GameObject go in gos)
		{
			Vector3 diff = go.transform.position - position;

			float curDistance = diff.sqrMagnitude;


			if(curDistance < distance)                                            //Wenn der Abstand zum Gameobjekt Kürzer ist wird der nächste Checked
			{
				closest = go;
				distance = curDistance;
			}
		}

	}

	void RotateToEnemy()
	{
		if(closest != null)
		{
			Vector3 targetDir = closest.transform.position - transform.position;

			float step = speed * Time.deltaTime;

			// A magnitude delta of zero keeps the length of forward, so newDir stays a unit
			// direction. The red ray is debug output in the editor only.
			Vector3 newDir = Vector3.RotateTowards (transform.forward, targetDir, step, 0.0f);
			Debug.DrawRay(transform.position, newDir, Color.red);

			transform.rotation = Quaternion.LookRotation (newDir);
		}
	}
}
