/*
 * Writes a locked value of 0 to PlayerPrefs for each level key not yet saved, leaving existing
 * keys untouched.
 */
using UnityEngine;

public class LockLevel : MonoBehaviour {

	int worldIndex;
	int levelIndex;

	public static int worlds = 3;
	public static int levels = 50;

	void Start()
	{
		LockLevels();
	}

	void LockLevels()
	{
		for(int i = 0; i < worlds; i++)
		{
			// j starts at 1, so the keys run from level{w}:2 to level{w}:50 for worlds 1 to 3.
			for(int j = 1; j < levels; j++)
			{
				worldIndex = i + 1;
				levelIndex = j + 1;
				
				if(!PlayerPrefs.HasKey("level" + worldIndex.ToString() + ":" + levelIndex.ToString()))
				{
					PlayerPrefs.SetInt("level" + worldIndex.ToString() + ":" + levelIndex.ToString(), 0);
				}
			}
		}
	}
}
