using UnityEngine;


public class MenuSounds : MonoBehaviour 
{
	public AudioSource MenuSource;
	public AudioClip[] UISounds;
	
	/// <summary>
	/// randClip must be a valid UISounds index; it is not randomised here.
	/// </summary>
	public void PlaySound(int randClip)
	{
		MenuSource.clip = UISounds[randClip];
		MenuSource.Play ();
	}
}
