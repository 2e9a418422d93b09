/*
 * When the player enters, closes the door currently tagged DoorOpener, if one exists, then removes
 * this trigger object in either case.
 */
using UnityEngine;

public class DoorCloser : MonoBehaviour {

	public DoorOpener DoorOpenerScript;

	private void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.tag == "Player" ) 
		{
			if (GameObject.FindGameObjectWithTag ("DoorOpener") != null)
			{
				DoorOpenerScript = GameObject.FindGameObjectWithTag ("DoorOpener").GetComponent<DoorOpener> ();
				DoorOpenerScript.CloseTheDoor ();
				Destroy (gameObject);
			}

			else
			{
				Destroy (gameObject);
			}
		}
	}
}
