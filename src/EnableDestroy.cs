/*
 * On start, optionally schedules the object's destruction after Timer seconds and optionally
 * deactivates it at once.
 */
using UnityEngine;

public class EnableDestroy : MonoBehaviour 
{
	public bool destroy;
	public float Timer;
	public bool deactive;
		
	void Start () 
	{
		if(destroy)
		{
			Destroy (gameObject, Timer );
		}
		if(deactive)
		{
			gameObject.SetActive(false);
		}
	}
}
