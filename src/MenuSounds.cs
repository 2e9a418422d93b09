using UnityEngine;


public class MenuSounds : MonoBehaviour 
{
	public AudioSource MenuSource;
	public AudioClip[] UISounds;
	
	/// <summary>
	/// clipIndex must be a valid UISounds index.
	/// </summary>
	public void PlaySound(int clipIndex)
	{
		MenuSource.clip = UISounds[clipIndex];
		MenuSource.Play ();
	}
}
