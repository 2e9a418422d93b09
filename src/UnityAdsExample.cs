using UnityEngine;
using UnityEngine.Advertisements;

public class UnityAdsExample : MonoBehaviour
{
	//is the Ad for score or not
	public bool scorePlus;


	/// <summary>
	/// Nothing is shown when no rewarded video is ready.
	/// </summary>
	public void ShowRewardedAd () {
		//is true when add is ready
		if (Advertisement.IsReady ("rewardedVideo")) {

			var options = new ShowOptions { resultCallback = HandleShowResult };

			//Request ad
			Advertisement.Show ("rewardedVideo", options);
		}
	}

	void HandleShowResult (ShowResult result) {
		switch (result) {
		case ShowResult.Finished:
			Debug.Log ("The ad was successfully shown.");
			// The 50 points are given only for a finished ad on a score button; skipped or failed
			// ads give none.
			if (scorePlus) {
				ScoreManager.score += 50;
			}
			break;
		case ShowResult.Skipped:
			Debug.Log ("The ad was skipped before reaching the end.");
			break;
		case ShowResult.Failed:
			Debug.LogError ("The ad failed to be shown.");
			break;
		}
	}


}
