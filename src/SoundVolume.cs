/*
 * Forwards slider values unchanged to exposed parameters on three audio mixers. Each name must
 * match a parameter exposed on that mixer.
 */
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;

public class SoundVolume : MonoBehaviour {

	public AudioMixer ActionMixer;
	public AudioMixer FootMixer;
	public AudioMixer SoundMixer;

	public void ActionLvl (float sfxLvl) {
		ActionMixer.SetFloat ("sfxVol1", sfxLvl);
	}

	public void FootLvl (float footLvl) {
		FootMixer.SetFloat ("sfxVol2", footLvl);
	}

	public void SoundLvl (float soundLvl) {
		SoundMixer.SetFloat("MusicVol", soundLvl);
	}
}
