/*
 * Keeps a static score, loaded from preferences or set to 150. It shows the score on this object's
 * Text every frame and saves it on destroy.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScoreManager : MonoBehaviour {

	public static int score;
	Text text;

	void Awake () 
	{
		text = GetComponent <Text> ();

		if(PlayerPrefs.HasKey("Score"))
		{
			score = PlayerPrefs.GetInt ("Score");
		}

		else
		{
			score = 150;
		}
	}
	
	void Update () {

		text.text = string.Empty + score;
	}

	public void OnDestroy()
	{
		PlayerPrefs.SetInt ("Score", score);
		PlayerPrefs.Save ();
	}
}
