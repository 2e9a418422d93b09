/*
 * Shows the level panel instead of the main menu when Exit.LevelMenuEnable was set, and lets a
 * button clear that flag.
 */
using UnityEngine;

public class LevelPanelenable : MonoBehaviour 
{
	public GameObject MainMenuPanel;
	public GameObject LevelPanel;
	
	void Start () 
	{
		if(Exit.LevelMenuEnable == true)
		{
			MainMenuPanel.SetActive (false);
			LevelPanel.SetActive (true);
		}
	}
	public void ExitBoolInactive()
	{
		Exit.LevelMenuEnable = false; 
	}
}
