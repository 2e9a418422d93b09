using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Exit door: opens on player contact either on the first entry or once the shared spawner count is
/// back at 0.
/// </summary>
public class W2DoorOpener : MonoBehaviour 
{

	/// <summary>
	/// Shared with Spawner: each spawner's Start adds 1 and its completion subtracts 1; this
	/// class's Start resets it to 0, so script order decides whether counts made earlier survive.
	/// </summary>
	public static int SpawnerCount;

	public string OpenAnimationName = "OpenTheDoor";
	public string CloseAnimationName = "CloseTheDoor";

	public Animator anim;

	public GameObject audioSource;
	public List<AudioClip> OpenDoorSounds;
	public List<AudioClip> CloseDoorSounds;

	public static bool ExitAktivated;

	public GameObject[] DoorExitImage;

	public int count;


	void Start () 
	{
		
		SpawnerCount = 0;
		ExitAktivated = false;

		if(GameObject.FindGameObjectsWithTag ("DoorExitImage") != null)
		{
			DoorExitImage = GameObject.FindGameObjectsWithTag ("DoorExitImage");
		}
	}

	void Update()
	{
		count = SpawnerCount;					//Der Spawnerzähler wird zum Int dazu gefügt damit der TextCounter sehen kann
	}

	void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.tag == "Player") 																//Sobald die Tür einmal vom Spieler engagestet wird 
			{																								//kann es nicht mehr geschlossen werden
				// The first block runs only once per level because ExitAktivated stays true
				// afterwards.
				if (ExitAktivated == false && anim != null) 										//Wenn der Exit noch nicht aktiviert ist
				{

					
					anim.SetTrigger (OpenAnimationName);													//Setzt die Animation auf die Tür 
					ExitAktivated = true;																//Exit Aktviert

					for(int i=0; i <DoorExitImage.Length; i++)												//Bild was auf den Exit hinweiß um dort hinzukommen schaltet man aus
					{
						DoorExitImage[i].SetActive (false); 
					}

					if(audioSource != null && OpenDoorSounds.Count > 0)										//Benutzt ein AudioSource
					{
						AudioClip randomClip = OpenDoorSounds[Random.Range (0, OpenDoorSounds.Count)];		//Die Sounds werden zufällig ausgewählt
								 																		//transform.position = genaue Position von der 
																										//Tür 
																										//und transform.rotaton = genau die Rotation von der Tür 
						GameObject source = Instantiate(audioSource, transform.position, transform.rotation);
						source.GetComponent<AudioSource>().PlayOneShot(randomClip);
					}

				}

				else if(SpawnerCount <= 0 && anim != null) 											//Der Andere Teil wo eine Tür aufgeht wenn ein Collider engaged wurde
						{																				//wenn die Anzahl an aktiven Spawnern 0 ist öffnet sich eine Tür bzw die Exit Tür
						anim.SetTrigger (OpenAnimationName);											//Gleiches wie bei dem anderen 

						ExitAktivated = true;
		
						if(audioSource != null && OpenDoorSounds.Count > 0)
						{
							AudioClip randomClip = OpenDoorSounds[Random.Range (0, OpenDoorSounds.Count)];
							GameObject source = Instantiate(audioSource, transform.position, transform.rotation);
							source.GetComponent<AudioSource>().PlayOneShot(randomClip);
						}
					}
			}
		}
	}
