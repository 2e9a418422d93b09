using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Level buttons of one world on the level panel. Level 1 is always open, level n once
/// "level<w>:<n>" is 1 (LockLevel saves 0, PlayerMovement saves 1 at the goal).
/// </summary>
public class LevelSelect : MonoBehaviour 
{
	public int World = 1;
	public Button[] LevelButtons;
	public string PlaySceneName;

	void Start () 
	{
		for(int i = 0; i < LevelButtons.Length; i++)
		{
			LevelButtons[i].interactable = LevelOpen(i + 1);
		}
	}

	bool LevelOpen(int level)
	{
		return level == 1 || PlayerPrefs.GetInt("level" + World.ToString() + ":" + level.ToString()) == 1;
	}

	/// <summary>
	/// Saves the name that LoadLevelManager and PlayerMovement read, e.g. "Level1.2".
	/// </summary>
	public void ChooseLevel(int level)
	{
		if(LevelOpen(level))
		{
			PlayerPrefs.SetString("LevelName", "Level" + World.ToString() + "." + level.ToString());

			// The goal stops the time, so a level chosen after a victory starts it again.
			Time.timeScale = 1;
			SceneManager.LoadScene(PlaySceneName);
		}
	}
}
