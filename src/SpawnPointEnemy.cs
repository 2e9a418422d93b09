using UnityEngine;


public class SpawnPointEnemy : MonoBehaviour 
{
	/// <summary>
	/// Only the target's horizontal position is used, so the spawn point turns around the Y axis
	/// and never tilts.
	/// </summary>
	public Transform target;											//Target auf den man Blicken soll
	public bool RotateManuell;											//Option wenn der Spawner von Hand rotiert wird

	void Start () 
	{
		if(target != null && RotateManuell == false)					//Wenn ein Target sozusagen exestiert sich auf das Target drehen
			{
			Vector3 Pos = target.position;

			Pos.y = transform.position.y;

			transform.LookAt (Pos);
			}

		// Disables itself after the one-time alignment; OnDrawGizmos still runs in the editor.
		enabled = false;
	}

	void OnDrawGizmos()
	{
		Gizmos.color = Color.red;
		Gizmos.DrawIcon (transform.position, "SpawnPoint.tif");
	}
}
