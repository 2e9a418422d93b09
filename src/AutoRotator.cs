/*
 * Spins its object about its own z axis every frame, at RotationSpeed degrees per second.
 */
using UnityEngine;

public class AutoRotator : MonoBehaviour 
{
	public float RotationSpeed;

	void Update () 
	{
		transform.Rotate (new Vector3 (0.0f, 0.0f, RotationSpeed * Time.deltaTime));
	}
}
