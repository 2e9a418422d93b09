/*
 * Shows an ad and adds the given score, but only when an ad is ready.
 */
using UnityEngine;
using UnityEngine.Advertisements;


public class ScorePlus : MonoBehaviour {
	
	public void ScorePlusFunktion (int score) 
	{
		if (Advertisement.IsReady())
		{

			Advertisement.Show();
			ScoreManager.score += score;
			
		}
	}
	
}
