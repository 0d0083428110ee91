/*
 * Plays Unity Ads videos and passes each outcome to the Scene_Title found in Start. Both show
 * methods first check that an ad is ready, and both share one result callback.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class AdsMovieExample : MonoBehaviour {

	private Scene_Title titleObj;  



	// Use this for initialization
	void Start () {
		titleObj = FindObjectOfType<Scene_Title> ();
	}

	// Update is called once per frame
	void Update () {

	}

	/// <summary>
	/// Plays only the "rewardedVideoZone" placement, and only when GetMovieReady_Reward reports it
	/// ready; otherwise the call does nothing.
	/// </summary>
	public void ShowRewardedAd() {
		if (GetMovieReady_Reward()) {
			var options = new ShowOptions { resultCallback = HandleShowResult };
			Advertisement.Show("rewardedVideoZone", options);
		}
	}

	public void ShowAd(){

		if (GetMovieReady_Show()) {
			var options = new ShowOptions { resultCallback = HandleShowResult };
			Advertisement.Show(null, options);
		}
	}

	/// <summary>
	/// A finished view from either show method adds 5 hit points and passes true to
	/// SetMovieButtonFlag. A skipped or failed view passes false. If no title was found, nothing is
	/// passed on.
	/// </summary>
	private void HandleShowResult(ShowResult result) {

		bool movieFlag = false;

		switch (result) {
		case ShowResult.Finished:
			if (titleObj != null) {
				titleObj.AddHitPoint (5);
				movieFlag = true;
			}

			break;
		case ShowResult.Skipped:
			movieFlag = false;

			break;
		case ShowResult.Failed:
			movieFlag = false;

			break;
		}

		if (titleObj != null) {
			titleObj.SetMovieButtonFlag (movieFlag);
		}

	}

	public bool GetMovieReady_Reward(){

		return Advertisement.IsReady ("rewardedVideoZone");


	}
	public bool GetMovieReady_Show(){

		return Advertisement.IsReady ();
	}


}
