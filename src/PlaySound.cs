/*
 * Plays a clip from Sounds on an AudioSource found by object name: at Start when _start is set,
 * and when a Player-tagged collider enters when _trigger is set.
 */
using UnityEngine;

public class PlaySound : MonoBehaviour 
{
	private AudioSource MenuSource;
	
	public string SourceName;
	public AudioClip[] Sounds;
	public int ClipNumber;
	public bool Randomsound;
	public bool _start;
	public bool _trigger;

	// Use this for initialization
	void Start () 
	{
		MenuSource = GameObject.Find (SourceName).GetComponent <AudioSource>();

		if (Randomsound) 
		{
			ClipNumber = Random.Range (0, Sounds.Length);
		}

		if (_start) 
		{
			MenuSource.clip = Sounds[ClipNumber];
			MenuSource.Play ();
		}

	}
	
	void OnTriggerEnter(Collider other) 
	{
		if (other.gameObject.tag == "Player") 
		{
			if (Randomsound) 
			{
			// A fresh random clip is chosen on every Player entry, even when _trigger is off.
			ClipNumber = Random.Range (0, Sounds.Length);
			}
			if (_trigger) 
			{
				
				MenuSource.clip = Sounds[ClipNumber];
				MenuSource.Play ();
			}
		}
		
	}
}
