/*
 * Unlocks one avatar the first time the main camera renders this object while the avatar's saved
 * value is 0 or less. It plays a sound, notifies Scene_Main and GameDataManager, and saves 1.
 */
using UnityEngine;

public class CameraInAvatar : MonoBehaviour {

	private bool avatarSetFlag;
	private int avatarLockValue;
	public int avatarNo = 1;
	private string avatarDataName = "AvatarData_";

	// Use this for initialization
	void Start () {

		// The key is the prefix plus the number, e.g. "AvatarData_1" for avatarNo 1.
		string saveDataName = avatarDataName + avatarNo.ToString ();

		if (PlayerPrefs.HasKey (saveDataName)) {

			avatarLockValue = PlayerPrefs.GetInt (saveDataName);
		} else {
		
			// A missing key is stored as 0, which marks the avatar as still waiting to unlock.
			avatarLockValue = 0;
			SetAvatarData (avatarLockValue);
		}


		CheckAvatarValue ();

	}
	
	// Update is called once per frame
	void Update () {
	
	}

	private void CheckAvatarValue(){
	
		if (avatarLockValue <= 0) {

			avatarSetFlag = true;
		} else {
		
			avatarSetFlag = false;
		}
	}

	private void SetAvatarData(int value){

		avatarLockValue = value;
		string saveDataName = avatarDataName + avatarNo.ToString ();

		PlayerPrefs.SetInt(saveDataName, avatarLockValue);  
		PlayerPrefs.Save();  
	}



	private void OnWillRenderObject(){
	
		if ( Camera.current.tag == "MainCamera" && avatarSetFlag) {

			SoundPlayer soundObj;

			soundObj = FindObjectOfType<SoundPlayer> ();
			soundObj.PlaySE (soundObj.SE_UnlockAvatar);
			FindObjectOfType<Scene_Main> ().SetUnlockAvatarObj ();		
			FindObjectOfType<GameDataManager> ().SetUnlockAvatarFlag (true);

			// Saving 1 and rechecking clears avatarSetFlag, so the unlock runs only once.
			SetAvatarData (1);
			CheckAvatarValue ();

		}
	}







}
