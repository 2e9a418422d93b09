/*
 * Opens a door once when the player enters its trigger. It tags itself DoorOpener so a DoorCloser
 * can find it, destroys every Enemy, and reactivates all Spawner components. It then plays the
 * open animation and a random sound, and removes its trigger collider. CloseTheDoor acts only
 * after the door was opened: it plays the close animation and sound, clears the tag and destroys
 * the whole door object.
 */
using System.Collections.Generic;
using UnityEngine;



public class DoorOpener : MonoBehaviour 
{

	public string OpenAnimationName = "OpenTheDoor";
	public string CloseAnimationName = "CloseTheDoor";

	public Collider DoorOpenerCollider;

	public Animator anim;

	public bool DoorIsOpen;

	public GameObject audioSource;
	public List<AudioClip> OpenDoorSounds;
	public List<AudioClip> CloseDoorSounds;

	public GameObject[] EnemiesOnLife;
	public GameObject[] SpawnerOnLife;


	void Start ()
	{
		DoorIsOpen = false;
	}

	private void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.tag == "Player" ) 
		{
			gameObject.tag = "DoorOpener";

			DestroyAllObjects ();
			// Spawners are found with the inactive ones, so those switched off come back.
			AktivedAllSpawner ();

			if(anim != null)
			{
				anim.SetTrigger (OpenAnimationName);

				// Sound is nested under the animator check, so a door without an Animator plays no
				// sound. A copy of the audioSource prefab is spawned at the door to play the clip.
				if(audioSource != null && OpenDoorSounds.Count > 0)
				{
					// Random.Range with ints excludes the upper bound, so with 3 clips the index
					// is 0, 1 or 2.
					AudioClip randomClip = OpenDoorSounds[Random.Range (0, OpenDoorSounds.Count)];
					GameObject source = Instantiate(audioSource, transform.position, transform.rotation);
					source.GetComponent<AudioSource>().PlayOneShot(randomClip);
				}
			}

			Destroy (DoorOpenerCollider);
			DoorIsOpen = true;
		}
	}

	public void CloseTheDoor()
	{
			if (DoorIsOpen == true) 
			{
			gameObject.tag = "Untagged";
			
			if (anim != null) 
			{
			anim.SetTrigger (CloseAnimationName);

			if(audioSource != null && CloseDoorSounds.Count > 0)
			{
				AudioClip randomClip = CloseDoorSounds[Random.Range (0, CloseDoorSounds.Count)];
				GameObject source = Instantiate(audioSource, transform.position, transform.rotation);
				source.GetComponent<AudioSource>().PlayOneShot(randomClip);
			}
			}

			Destroy (gameObject);
		}
	}

	void DestroyAllObjects()
	{
		if(GameObject.FindGameObjectsWithTag ("Enemy") != null)
		{
			EnemiesOnLife = GameObject.FindGameObjectsWithTag ("Enemy");

			for(int i=0; i <EnemiesOnLife.Length; i++)
			{
				Destroy (EnemiesOnLife [i]);
			}
		}
	}


	void AktivedAllSpawner()
	{
		if(GameObject.FindGameObjectsWithTag ("Spawner") != null)
		{
			SpawnerOnLife = System.Array.ConvertAll (FindObjectsOfType<Spawner> (true), spawner => spawner.gameObject);

			for(int i=0; i <SpawnerOnLife.Length; i++)
			{
				SpawnerOnLife [i].SetActive(true);
			}
		}
	}
}
