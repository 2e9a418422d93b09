/*
 * Restores a scrollbar value stored under SaveName, defaulting to 1, and saves the current value
 * whenever VolumeControl is called.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScrollbarSavePosition : MonoBehaviour 
{
	public Scrollbar scrollbar;
	public string SaveName;
	public float Valeu;

	void Start () 
	{
		if(PlayerPrefs.HasKey (SaveName))
		{
			scrollbar.value = PlayerPrefs.GetFloat (SaveName);
		}

		else
		{
			scrollbar.value = 1;
		}
	}
	public void VolumeControl(float volumeControl)
	{
		// The passed argument is replaced by the scrollbar's own value.
		volumeControl = scrollbar.value;
		Valeu = volumeControl;
		PlayerPrefs.SetFloat (SaveName,volumeControl);
		PlayerPrefs.Save ();
	}

	
}
