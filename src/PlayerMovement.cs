/*
 * When this object touches an object named Goal, marks the level after the current one as unlocked
 * in PlayerPrefs and freezes time.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerMovement : MonoBehaviour {

	protected string currentLevel;

	protected int worldIndex;
	protected int levelIndex;

	public string Name;

	// Use this for initialization
	void Start () 
	{
		currentLevel = PlayerPrefs.GetString("LevelName");

		Name = currentLevel;
	}

	void OnTriggerEnter(Collider other)
	{
		if(other.gameObject.name == "Goal")
		{
			UnlockLevels();
			Time.timeScale = 0;
		}
	}

	protected void UnlockLevels()
	{

		for(int i = 0; i < LockLevel.worlds; i++)
		{
			for(int j = 1; j < LockLevel.levels; j++)
			{
				// Matches names like "Level2.5" (worlds 1 to 3, levels 1 to 49) and then sets key
				// "level2:6" to 1, the key format LockLevel writes.
				if(currentLevel == ("Level" + (i + 1).ToString() + "." + (j).ToString()))
				{
					worldIndex = i + 1;
					levelIndex = j + 1;

					PlayerPrefs.SetInt("level" + worldIndex.ToString() + ":" + levelIndex.ToString(), 1);

				}
			}
		}
	}
}
