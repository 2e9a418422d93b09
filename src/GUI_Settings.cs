/*
 * Toggles the menu panel with Escape. Its button handlers load a scene by name, quit, or load a
 * scene with the level menu flag set for LevelPanelenable to read.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GUI_Settings : MonoBehaviour 
{
	public GameObject MenuPanel;
	public bool activated;

	void Start () 
	{
		MenuPanel.SetActive (false);
		activated = false;
	}

	void LateUpdate () 
	{
		InputEscape ();
	}

	void InputEscape()
	{
		if (Input.GetKeyDown (KeyCode.Escape))
		{
			activated = !activated;

				// Escape always makes the cursor visible, even when it closes the menu.
				if(!Cursor.visible)
				{
				Cursor.visible = true;
				}

				if(activated)
				{
					MenuPanel.SetActive (true);
				
				}
			
				if(!activated)
				{
					MenuPanel.SetActive (false);
				}
		}
	}

	public void LevelName (string name) 
	{
		SceneManager.LoadScene (name);
	}

	public void CloseApp()
	{
		Application.Quit ();
	}

	public void VictoryButton(string worldLevel)
	{
		Exit.LevelMenuEnable = true;
		SceneManager.LoadScene (worldLevel);
	}
}
