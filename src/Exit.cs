/*
 * Hides ExitMenuPanel at start and shows it when the player enters. Find sees only active objects,
 * so the panel must start active.
 */
using UnityEngine;

public class Exit : MonoBehaviour 
{
	public GameObject ExitMenu;
	public static bool LevelMenuEnable;

	void Start () 
	{
		ExitMenu = GameObject.Find ("ExitMenuPanel");
		ExitMenu.SetActive (false);
	}

	void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.tag == "Player") 
				{
					ExitMenu.SetActive (true);
				}
	} 
}
