// Stand-in for the third-person character-controller asset (Invector): a point of the AI's patrol
// path, which vWaypoint builds on.
using UnityEngine;

public class vPoint : MonoBehaviour
{
	public Vector3 position
	{
		get { return transform.position; }
	}
}
