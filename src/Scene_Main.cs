/*
 * Runs the main play scene. At start it finds or creates the shared GameDataManager, then restores
 * the high-score marker, the level gauge and the avatar's scale, and passes level and avatar bonus
 * values to the ThrowObject. During play, CheckMaxHeight receives heights; it moves the
 * current-max line, grows the experience gauge, can level up mid-run and moves the high-score
 * marker. PlayGameOver adds the run's best height to the stored total score and experience, saves
 * the high score and returns to the title scene after one second.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;

public class Scene_Main : MonoBehaviour {

	public GameObject gameOverObj;
	private GameDataManager gameDataManagerObj;
	public GameObject gameDataManagerPrefab;
	public GameObject nowMaxHeightLineObj;
	public GameObject lineCameraObject;
	public UnityEngine.UI.Text hightLengthText;
	public GameObject nowMaxLineTextObj;
	public UnityEngine.UI.Text nowMaxLineText;
	public UnityEngine.UI.Text highScoreText;
	public UnityEngine.UI.Text highScoreLineText;
	/// <summary>
	/// Holds the high score truncated to an integer; both marker placement and the record check in
	/// CheckMaxHeight use this truncated value.
	/// </summary>
	private float highScoreTextValue;

	public GameObject highScoreObj;
	public GameObject highScoreTextObj;

	public UnityEngine.UI.Image nowExpImage;
	public UnityEngine.UI.Image plusExpImage;

	private float nowMaxHeight;
	private float nextExpValue;
	/// <summary>
	/// Holds the experience carried into the run, or the old threshold after an in-run level up.
	/// The gauge shows this plus nowMaxHeight.
	/// </summary>
	private float nowExp;
	private int nowLevelValue;
	public UnityEngine.UI.Text nowLevelText;
	private bool levelUpFlag;

	public SpriteRenderer jumpingSprite;
	public Sprite[] jumpingImageList = new Sprite[2];
	public GameObject exploadPrefab;
	public float jumpSpriteSize = 200f;

	private bool stopFlag;

	private ThrowObject jumpObj;

	private SoundPlayer soundPlayerObj;

	public GameObject goodObj;

	public GameObject unlockAvatarObj;
	private bool unlockAvatarFlag;
	/// <summary>
	/// Seconds left to show the unlock-avatar notice. Update counts it down in scaled time, so the
	/// countdown freezes while paused.
	/// </summary>
	private float minusTime;

	private string bonusName_JumpNormal = "jumpNormal";
	private string bonusName_JumpCritical = "jumpCritical";
	private string bonusName_DropSpeed = "dropSpeed";

	private bool levelMaxFlag;

	public GameObject startImageBoard;
	public GameObject[] SetObjectList;


	// Use this for initialization
	void Start () {

		SettingGameMain ();
	
	}
	
	// Update is called once per frame
	void Update () {

		// Only toggles SetActive on a change of state: shown while the countdown is positive,
		// hidden once it reaches zero or below.
		if(minusTime > 0f){
			if(!unlockAvatarObj.activeSelf){
				unlockAvatarObj.SetActive(true);
			}
			minusTime -= Time.deltaTime;
		}else{
			if(unlockAvatarObj.activeSelf){
				unlockAvatarObj.SetActive(false);
			}
		}
	
	}

	private void SettingGameMain(){

		SetStartImageBoard (true);

		gameOverObj.SetActive (false);
		// Reuses an existing manager, or instantiates the prefab and looks it up again; everything
		// below needs it.
		gameDataManagerObj = FindObjectOfType<GameDataManager> ();
		if (gameDataManagerObj == null) {
			GameObject.Instantiate (gameDataManagerPrefab);
			gameDataManagerObj = FindObjectOfType<GameDataManager> ();
		} 

		SetHighScoreText (gameDataManagerObj.GetHighScoreHeight ());
		// The markers sit at a world y equal to the stored high score, so heights and world y
		// share one scale.
		highScoreObj.transform.position = new Vector3 (0, highScoreTextValue, 0);
		highScoreTextObj.transform.position = new Vector3 (0, highScoreTextValue, 0);

		// The sound player comes from a prefab held by the manager and must exist before PlayBGM
		// and every later sound call.
		GameObject.Instantiate (gameDataManagerObj.soundPlayerPrefab);
		soundPlayerObj = FindObjectOfType<SoundPlayer> ();
		soundPlayerObj.PlayBGM (soundPlayerObj.BGM_Main);

		nowLevelValue = gameDataManagerObj.GetNowLevel ();
		SettingExpGauge ();

		jumpObj = FindObjectOfType<ThrowObject> ();

		jumpSpriteSize = gameDataManagerObj.GetAvatarSizeCSVData(gameDataManagerObj.GetAvatarNo());

		jumpObj.levelJumpValue = gameDataManagerObj.GetLevelJumpValueCSVData (gameDataManagerObj.GetNowLevel ());
		// Both values are the same product, so the target size is jumpSpriteSize / 100 world
		// units; for example, 200 gives 2.
		float nowLeftValue = jumpSpriteSize * 0.01f;
		float leftValue = jumpSpriteSize * 0.01f;
		float nowLeftValue2 = 1f;
		if(nowLeftValue < leftValue){
			nowLeftValue2 = leftValue;
		}else{
			nowLeftValue2 = nowLeftValue;
		}

		jumpObj.spriteObj.sprite = gameDataManagerObj.GetAvatarSpriteList(gameDataManagerObj.GetAvatarNo());
		float X_Value = jumpObj.spriteObj.sprite.bounds.size.x;
		float Y_Value = jumpObj.spriteObj.sprite.bounds.size.y;
		// The scale divides the target size by the sprite's longer side, so its longest edge
		// matches the target: a 4 x 2 sprite with a target of 2 gets a scale of 0.5.
		float nowRightValue = 1f;
		if(X_Value < Y_Value){
			nowRightValue = Y_Value;
		}else{
			nowRightValue = X_Value;
		}
		Vector3 scaleValue =jumpObj.spriteObj.gameObject.transform.localScale;
		scaleValue.x = nowLeftValue2 / nowRightValue;
		scaleValue.y = nowLeftValue2 / nowRightValue;
		jumpObj.spriteObj.gameObject.transform.localScale = scaleValue;
		goodObj.SetActive (false);

		unlockAvatarObj.SetActive (false);
		int nowAvatarNo = gameDataManagerObj.GetAvatarNo ();
		jumpObj.SetBonusValue (gameDataManagerObj.GetAvatarBonusValue (nowAvatarNo, bonusName_JumpNormal),
			gameDataManagerObj.GetAvatarBonusValue (nowAvatarNo, bonusName_JumpCritical),
			gameDataManagerObj.GetAvatarBonusValue (nowAvatarNo, bonusName_DropSpeed));

		foreach (GameObject obj in SetObjectList) {
			obj.SetActive (false);
		}
	
	}

	/// <summary>
	/// Gauge width is experience as a percentage of the next threshold: 50 of 200 gives 25. This
	/// applies only while the level is below the level list's last index; otherwise the width is 0
	/// and the label reads MAX.
	/// </summary>
	private void SettingExpGauge(){

		if (gameDataManagerObj.GetLevelDataListLength () - 1 > nowLevelValue) {
			nextExpValue = gameDataManagerObj.GetNextLevelEXP ();

			Vector2 expValue = nowExpImage.rectTransform.sizeDelta;

			float maxValue=0f;
			// Right after an in-run level up the stored experience is not reread: the experience
			// carried into the run stays, and the run's height is still added to it.
			if (!levelUpFlag) {
				nowExp = gameDataManagerObj.GetNowEXP ();
			}
			maxValue = nowExp / (nextExpValue * 0.01f);
			expValue.x = maxValue;
			nowExpImage.rectTransform.sizeDelta = expValue;
			plusExpImage.rectTransform.sizeDelta = expValue;
			nowLevelValue = gameDataManagerObj.GetNowLevel ();
			nowLevelText.text = nowLevelValue.ToString ();
		} else {

			Vector2 expValue = nowExpImage.rectTransform.sizeDelta;

			expValue.x = 0f;

			nowExpImage.rectTransform.sizeDelta = expValue;
			plusExpImage.rectTransform.sizeDelta = expValue;
			nowLevelText.text = "MAX";
		}
	}

	/// <summary>
	/// Spawns the explosion at the jumping sprite's x and z but at a fixed height of 1.5, then
	/// starts the save-and-leave coroutine by name.
	/// </summary>
	public void PlayGameOver(){

		soundPlayerObj.PlaySE (soundPlayerObj.SE_Drop);
		soundPlayerObj.PlaySE (soundPlayerObj.SE_Drop_2);

		gameOverObj.SetActive (true);

		Instantiate (exploadPrefab, 
			new Vector3 (jumpingSprite.gameObject.transform.position.x, 1.5f, jumpingSprite.gameObject.transform.position.z),
			jumpingSprite.gameObject.transform.rotation);


		StartCoroutine ("WaitGameOver");
	
	}

	private IEnumerator WaitGameOver(){
		// The run's best height is added to the total score, and stored experience is then set to
		// the whole new total, truncated to an int.
		float addAllScore = nowMaxHeight;
		int nowExpValue = gameDataManagerObj.GetNowEXP();

		addAllScore +=	gameDataManagerObj.GetAllScoreValue();

		gameDataManagerObj.SetAllScoreValue(addAllScore);

		nowExpValue = (int)addAllScore;

		gameDataManagerObj.SetNowEXP(nowExpValue);

		gameDataManagerObj.SetHighScoreHeight (highScoreTextValue);
		gameDataManagerObj.SetNowMaxHeight (nowMaxHeight);

		// The wait uses scaled time, so a pause holds back the scene change.
		yield return new WaitForSeconds (1f);
		SceneManager.LoadScene ("Scene_Title");
	}

	/// <summary>
	/// Updates the height readout on every call. The line, gauge and high-score work happens only
	/// when CheckNowMaxHeight accepts value.
	/// </summary>
	public void CheckMaxHeight(float value){
		float settingExpImageValue=0f;
		if(gameDataManagerObj.CheckNowMaxHeight(value)){

			Vector3 nowMaxLineGameObjectValue = nowMaxHeightLineObj.transform.position;
			// The line sits 0.5 above the height, and its label shifts by a tenth of the line's y:
			// a value of 19.5 puts the line at 20 and the label at 20 - 1.5 + 2 = 20.5.
			nowMaxLineGameObjectValue.y = value + 0.5f;
			nowMaxHeightLineObj.transform.position = nowMaxLineGameObjectValue;

			nowMaxLineTextObj.transform.position = new Vector3(nowMaxLineGameObjectValue.x,
				nowMaxLineGameObjectValue.y - 1.5f + nowMaxLineGameObjectValue.y/10, nowMaxLineGameObjectValue.z);
			nowMaxLineText.text = ((int)value).ToString()+"mm";
			nowMaxHeight = value;
			Vector2 expValue = plusExpImage.rectTransform.sizeDelta;

			if(gameDataManagerObj.GetLevelDataListLength() - 1 > nowLevelValue){
				// Adds this run's height on top of nowExp: nowExp 50, height 60 and threshold 200
				// give 55. A level up needs both 100 percent and a raw sum that reaches the
				// threshold.
				settingExpImageValue = (nowExp + nowMaxHeight)  / (nextExpValue * 0.01f);
				if(settingExpImageValue >= 100f){
					if(nowExp + nowMaxHeight >= nextExpValue){
						nowLevelValue++;
						nowLevelText.text = nowLevelValue.ToString();
						gameDataManagerObj.SetNowLevel(nowLevelValue);
						// Stored experience is set to the old threshold before SettingExpGauge
						// reads the new one; levelUpFlag keeps the gauge from rereading it.
						gameDataManagerObj.SetNowEXP ((int)nextExpValue);
						// SetLevelCSVData runs before SettingExpGauge, which then takes
						// nextExpValue from GetNextLevelEXP. Jump strength is refreshed for the
						// new level afterwards.
						gameDataManagerObj.SetLevelCSVData(nowLevelValue);
						levelUpFlag = true;
						SettingExpGauge();
						jumpObj.levelJumpValue = gameDataManagerObj.GetLevelJumpValueCSVData (gameDataManagerObj.GetNowLevel ());
					}
				}

			}else if(!levelMaxFlag) {
				// At the last level the gauge is redrawn as MAX only once; settingExpImageValue
				// stays 0, so the extra gauge gets zero width.
				levelMaxFlag = true;
				SettingExpGauge();
			}
			expValue.x = settingExpImageValue;
			plusExpImage.rectTransform.sizeDelta = expValue;

			// The stored value is truncated, so a height of 12.3 beats a stored 12 even when the
			// true best was 12.7.
			if(highScoreTextValue < value){
				SetHighScoreText(value);

				highScoreObj.transform.position =  new Vector3(nowMaxLineGameObjectValue.x, nowMaxLineGameObjectValue.y, nowMaxLineGameObjectValue.z);
				highScoreTextObj.transform.position = new Vector3(nowMaxLineGameObjectValue.x, nowMaxLineGameObjectValue.y  - 1.5f,nowMaxLineGameObjectValue.z);




				// The high-score sound plays only while the manager's flag is unset, not on every
				// new record.
				if(!gameDataManagerObj.GetHighScoreFlag()){
					gameDataManagerObj.SetHighScoreFlag(true);
					soundPlayerObj.PlaySE(soundPlayerObj.SE_HighScore_Main);
				}
			}
		}

		if (value >= 0f) {
			hightLengthText.text = ((int)value).ToString () + "mm";
		} else {
			hightLengthText.text = "0mm";
		}
	}

	public void ChangeObjectHeight(float value){
		lineCameraObject.transform.position = new Vector3 (0, value, 0);
	}

	private void SetHighScoreText(float value){
		highScoreTextValue = (int)value;
		highScoreText.text = highScoreTextValue.ToString () + "mm";
		highScoreLineText.text = ((int)highScoreTextValue).ToString ()+"mm";
	}

	/// <summary>
	/// A critical jump plays its own sound and shows the good mark for 0.5 s, and every jump swaps
	/// the sprite for 0.5 s. Calls within that half second overlap, so the earliest coroutine
	/// restores the idle sprite first.
	/// </summary>
	public void JumpingImageChange(){
		if (jumpObj.CheckJumpUpValue ()) {
			soundPlayerObj.PlaySE (soundPlayerObj.SE_CriticalJump);
			StartCoroutine ("WaitGoodImage");
		} else {
			soundPlayerObj.PlaySE (soundPlayerObj.SE_Jump);
		}
		StartCoroutine ("WaitChangeJumpingImage");
	}

	private IEnumerator WaitGoodImage(){
		goodObj.SetActive (true);
		yield return new WaitForSeconds (0.5f);
		goodObj.SetActive (false);
	}

	public void SetUnlockAvatarObj(){

		minusTime = 3f;

	}

	/// <summary>
	/// jumpingImageList needs at least two sprites: index 1 while jumping, index 0 otherwise.
	/// </summary>
	private IEnumerator WaitChangeJumpingImage(){
		jumpingSprite.sprite = jumpingImageList [1];
		yield return new WaitForSeconds (0.5f);
		jumpingSprite.sprite = jumpingImageList [0];
	}

	/// <summary>
	/// At a timeScale of 0, the scaled waits and the unlock countdown stop until the next press.
	/// </summary>
	public void PushStopButton(){
		soundPlayerObj.PlaySE (soundPlayerObj.SE_Button);
		if(!stopFlag){
			Time.timeScale = 0f;
			stopFlag = true;
		}else{
			Time.timeScale = 1f;
			stopFlag = false;
		}
	}

	public void SetStartImageBoard(bool value){
		startImageBoard.SetActive (value);
	}

}
