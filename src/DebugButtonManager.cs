/*
 * Debug buttons that move the current level up or down through GameDataManager and refresh the
 * title scene's experience data. A third button stops the title timer, destroys the data manager's
 * object, clears every PlayerPrefs key and reloads the title scene. References are found at Start,
 * and the data manager is looked up again before each action in case it was missing.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class DebugButtonManager : MonoBehaviour {
	private Scene_Title titleObj;
	private GameDataManager gameDataManagerObj;

	// Use this for initialization
	void Start () {
		SettingDebugButtonManager ();
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	private void SettingDebugButtonManager()
	{
		titleObj = FindObjectOfType<Scene_Title> ();
		gameDataManagerObj = FindObjectOfType<GameDataManager> ();
	}

	// Level上げるボタン
	public void PushLevelUpButton()
	{
		CheckGameDataManagerObject ();

		int levelValue = gameDataManagerObj.GetNowLevel();

		levelValue++;

		// The upper bound is exclusive: with a list length of 10, level 9 becomes 10 and is
		// ignored, so the highest reachable level is length minus one.
		if (levelValue < gameDataManagerObj.GetLevelDataListLength()) {
			// 現在レベル
			gameDataManagerObj.SetNowLevel (levelValue);
			// level計算式
			gameDataManagerObj.SetLevelCSVData (levelValue);

			if (titleObj != null) {
				titleObj.SettingExpData();
			}
		}
	}

	// Level下げる
	public void PushLevelDownButton()
	{
		CheckGameDataManagerObject ();

		int levelValue = gameDataManagerObj.GetNowLevel();

		levelValue--;

		// Level 1 would become 0 and is ignored, so stepping down stops at 1.
		if (levelValue > 0) {
			// 現在レベル
			gameDataManagerObj.SetNowLevel (levelValue);
			// level計算式
			gameDataManagerObj.SetLevelCSVData (levelValue);

			if (titleObj != null) {
				titleObj.SettingExpData();
			}
		}
	}

	// GameDataManagerObjectがnullだったとき取得
	private void CheckGameDataManagerObject()
	{
		if (gameDataManagerObj == null) {
			gameDataManagerObj = FindObjectOfType<GameDataManager> ();
		}
	}

	// セーブデータ削除
	public void PushDeleteButton()
	{
		CheckGameDataManagerObject ();

		// scene_Titleのnullチェック後、更新ストップ
		if (titleObj != null) {
			titleObj.SetTimeCountFlag (false);
		}


		Destroy (gameDataManagerObj.gameObject);

		PlayerPrefs.DeleteAll ();
		SceneManager.LoadScene ("Scene_Title");

	}
}
