using UnityEngine;

/// <summary>
/// Pairs a tag name with the clips played for it.
/// </summary>
[System.Serializable]
public class HitSoundObject
{
	public string tagName;
	public System.Collections.Generic.List<AudioClip> sounds;                // List of sounds used when the character has the specific tag name

}
