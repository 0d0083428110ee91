/*
 * Shows the last run's results from the shared GameDataManager. It tweens the total score up from
 * its previous value, shows the run's best height and the high score, and recomputes the stored
 * level and experience by spending the run's height against successive level thresholds. A
 * frame-driven counter then animates the experience remaining to the next level.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;

public class Scene_Result : MonoBehaviour {

	private GameDataManager gameDataManagerObj;
	public GameObject gameDataManagerPrefab;
	public UnityEngine.UI.Text nowMaxValueText;
	public UnityEngine.UI.Text highScoreValueText;
	public UnityEngine.UI.Text allScoreValueText;
	public UnityEngine.UI.Text nowExpValueText;
	private float nowMaxValue;
	private int nowExpValue;
	private int nextExpValue;
	private int now_next_ExpValue;
	private int now_next_CountValue;
	private bool nextExpCountFlag;
	private int levelUpCount;
	private int addValue;
	private int nowCheckExp;
	private int nowLevelValue = 1;
	public float waitExpCount = 0.01f;

	// Use this for initialization
	void Start () {
		SettingResult ();
	}
	
	// Update is called once per frame
	void Update () {


		// Until the count finishes, a new CountNowExp starts every frame, so several run at once
		// and all advance the shared counter.
		if (!nextExpCountFlag) {
			StartCoroutine ("CountNowExp");
		}
	
	}

	public void PushRetryButton(){
		gameDataManagerObj.SettingGameData ();
		SceneManager.LoadScene ("Scene_Main");
	}

	public void PushTitleButton(){
		SceneManager.LoadScene ("Scene_Title");
	}

	/// <summary>
	/// Removes every saved preference for the app; nothing here reloads the data afterwards.
	/// </summary>
	public void PushResetButton(){
		PlayerPrefs.DeleteAll ();
	}

	private void SettingResult(){

		gameDataManagerObj = FindObjectOfType<GameDataManager> ();
		if (gameDataManagerObj == null) {
			GameObject.Instantiate (gameDataManagerPrefab);
			gameDataManagerObj = FindObjectOfType<GameDataManager> ();
		} 

		// Counts from the total before this run to the current total over one second, passing each
		// value to UpdateCountAllScore.
		int value = (int)gameDataManagerObj.GetAllScoreValue () - (int)gameDataManagerObj.GetNowMaxHeight ();

		iTween.ValueTo (gameObject, iTween.Hash ("from", value, "to", (int)gameDataManagerObj.GetAllScoreValue (),
			"time", 1, "onUpdate", "UpdateCountAllScore"));

		nowMaxValueText.text = ((int)gameDataManagerObj.GetNowMaxHeight()).ToString()+"mm";
		highScoreValueText.text = ((int)gameDataManagerObj.GetHighScoreHeight()).ToString()+"mm";

		nowExpValue = gameDataManagerObj.GetNowEXP ();
		nextExpValue = gameDataManagerObj.GetNextLevelEXP ();

		now_next_ExpValue = nextExpValue - nowExpValue;
		nowExpValueText.text = now_next_ExpValue.ToString();

		now_next_CountValue = 0;
		nowCheckExp = now_next_ExpValue;

		nowLevelValue = gameDataManagerObj.GetNowLevel ();
		nowMaxValue = gameDataManagerObj.GetNowMaxHeight ();

		CheckLevelUpCount ((int)nowMaxValue);

	}

	/// <summary>
	/// Recursively spends value, one level per call. With 30 needed, a value of 100 and a next
	/// threshold of 50, 70 is left after one level and 20 after two; if 20 is below the third
	/// threshold, the level rises by 2 and experience becomes 20 plus the stored value (0 after a
	/// level up). The local nowLevelValue hides the field.
	/// </summary>
	private void CheckLevelUpCount(int value){

		int nowLevelValue = gameDataManagerObj.GetNowLevel ();

		if (nowCheckExp <= value) {
			int nowCheckValue = value - nowCheckExp;
			levelUpCount++;
			gameDataManagerObj.SetLevelCSVData (nowLevelValue+levelUpCount);
			nowCheckExp = gameDataManagerObj.GetNextLevelEXP ();
			gameDataManagerObj.SetNowEXP (0);
			CheckLevelUpCount (nowCheckValue);
		} else {
			if(nowLevelValue + levelUpCount < gameDataManagerObj.GetLevelDataListLength ()){
				gameDataManagerObj.SetNowLevel (nowLevelValue+levelUpCount);
				gameDataManagerObj.SetNowEXP (value + gameDataManagerObj.GetNowEXP ());
				// Resets the level CSV data to the starting level.
				gameDataManagerObj.SetLevelCSVData (nowLevelValue);
			}else{
				gameDataManagerObj.SetNowLevel (gameDataManagerObj.GetLevelDataListLength() - 1);
				gameDataManagerObj.SetNowEXP (value + gameDataManagerObj.GetNowEXP ());
				gameDataManagerObj.SetLevelCSVData (nowLevelValue);
			}
		}

	}

	/// <summary>
	/// Counts down by one per step. At zero, the level field advances and the next full threshold
	/// becomes the target after a 0.5 s pause. Counting stops once the counted total reaches the
	/// run's best height.
	/// </summary>
	private IEnumerator CountNowExp(){
		nowExpValueText.text = (now_next_ExpValue-now_next_CountValue).ToString()+"mm";

		yield return new WaitForSeconds (waitExpCount);

		now_next_CountValue++;
		if (now_next_ExpValue <= now_next_CountValue) {
			addValue += now_next_CountValue;
			now_next_CountValue = 0;
			nowLevelValue++;
			gameDataManagerObj.SetLevelCSVData (nowLevelValue);
			now_next_ExpValue = gameDataManagerObj.GetNextLevelEXP ();
			yield return new WaitForSeconds (0.5f);
		}
		if (nowMaxValue <= now_next_CountValue + addValue) {
			nextExpCountFlag = true;
			nowExpValueText.text = (gameDataManagerObj.GetNextLevelEXP()-gameDataManagerObj.GetNowEXP()).ToString()+"mm";
		}	
	}

	private void UpdateCountAllScore(int countValue){
		allScoreValueText.text = countValue+"mm";
	}


}
