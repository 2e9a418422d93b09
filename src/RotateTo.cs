/*
 * Each late frame, turns this object to face the object tagged ArrowTarget.
 */
using UnityEngine;

public class RotateTo : MonoBehaviour {

	public Transform target;
	void Start()
	{
		target = GameObject.FindWithTag("ArrowTarget").transform;
	}

	void LateUpdate () {
		if (target != null)
		{
			transform.LookAt(target);
		}
	}
}
