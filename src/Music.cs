/*
 * Switches between combat and out-of-combat mixer snapshots, with fade times derived from bpm, and
 * plays random clips through one shared AudioSource.
 */
using UnityEngine;
using UnityEngine.Audio;

public class Music : MonoBehaviour
{

	public AudioMixerSnapshot outOfCombat;
	public AudioMixerSnapshot inCombat;
	public AudioClip[] stings;
	public AudioClip[] EnemySpawnSounds;
	public AudioSource stingSource;



	public float bpm = 128.0f;

	private float m_TransitionIn;
	private float m_TransitionOut;
	private float m_QuarterNote;

	void Start ()
	{
		// Replaces any Inspector value with the AudioSource on the object named BattlePlayer.
		stingSource = GameObject.Find ("BattlePlayer").GetComponent <AudioSource>() ;
		// At 128 bpm a quarter note lasts 60/128 = 0.46875 s, so combat fades in over that time
		// and fades out over 16 quarters, which is 7.5 s.
		m_QuarterNote = 60 / bpm;
		m_TransitionIn = m_QuarterNote;
		m_TransitionOut = m_QuarterNote * 16;
		StopBattleMusic();
	}


	public void PlayBattleMusic()
	{
		inCombat.TransitionTo(m_TransitionIn);
		PlaySting ();
	}

	public void StopBattleMusic()
	{
		outOfCombat.TransitionTo(m_TransitionOut);
	}
	private void PlaySting()
	{
		int randClip = Random.Range (0, stings.Length);
		stingSource.clip = stings[randClip];
		stingSource.Play();
	}
	public void PlayEnemySpawnSounds()
	{
		int randClip = Random.Range (0, EnemySpawnSounds.Length);
		stingSource.clip = EnemySpawnSounds[randClip];
		stingSource.Play();
	}


}
