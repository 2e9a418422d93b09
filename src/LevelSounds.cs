/*
 * After an initial delay, a coroutine started once in Start loops forever: while PlaySounds is on,
 * it plays a random sting and then pauses for spawnWait seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LevelSounds : MonoBehaviour {


	public bool PlaySounds;

	private System.Collections.IEnumerator coroutine;

	public float startWait;
	public float spawnWait;

	public AudioSource stingSource;
	public AudioClip[] stings;
	
	void Start ()
	{
		coroutine = SpawnWaves();
		StartCoroutine(coroutine);
	}


	IEnumerator SpawnWaves ()
	{
		yield return new WaitForSeconds (startWait);
		while (true) 
		{
			if (PlaySounds) 
			{
				int randClip = Random.Range (0, stings.Length);
				stingSource.clip = stings[randClip];
				stingSource.Play();
				yield return new WaitForSeconds (spawnWait);
				startWait = Random.Range (1.0f, spawnWait);
			}
			else
			{
				// Waiting one frame here keeps the endless loop from freezing the game while
				// PlaySounds is off.
				yield return null;
			}
		}
	}
}
