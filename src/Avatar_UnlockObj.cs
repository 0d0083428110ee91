/*
 * Drives one avatar tile: press, drag and release input decides whether the avatar gets selected,
 * and a scale tween swaps the tile between a small framed icon and an enlarged collection card. A
 * press starts a timer that Update advances until a drag or release. SetScaleCollection plays the
 * tween forward. CheckSetImage then swaps the content and plays it back, and a later call unlocks
 * the next SetScaleCollection.
 */
using UnityEngine;
using System.Collections;

public class Avatar_UnlockObj : MonoBehaviour {
		public int avatarNo;
		public UISprite avatarImage;
		public GameObject lockObj;
		public UILabel lockText;
		/// <summary>
		/// The press flag, the drag flag and pressTime together tell a tap from a drag or a long
		/// hold.
		/// </summary>
		private bool buttonPressFlag;
		private bool buttonDragFlag;
		private float pressTime;
		private Scene_Avatar avatarObj;
		public CollectionObject collectionObj;

		public UISprite[] setImageList;
		public bool lockObjFlag;
		private bool animator_Big_Flag;
		private bool animator_Flag;
		private bool setImageFlag;
		public bool tweenScaleFlag;
		public bool nowTweenScaleFlag;
		public bool areaInFlag;
		public bool checkOutFlag;
		public bool chengeFlag;

		public Animator animObj;
		public TweenScale tScaleObj;
	



	/// <summary>
	/// Starts with the card hidden and the tween idle until SetScaleCollection first plays it.
	/// </summary>
	void Awake () {

		collectionObj.gameObject.SetActive (false);
		tScaleObj.enabled = false;

	}

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

			// Time counts only while a press is held and not turned into a drag.
			if (buttonPressFlag && !buttonDragFlag) {

				pressTime += Time.deltaTime;
			}


			

	}

		public void SelectAvatar(){
		
			// Selection needs both the tile's lock and the card's lock to be inactive.
			if (!lockObj.activeSelf && !collectionObj.lockObj.activeSelf) {
					GameDataManager gameDataManagerObj;
		
					gameDataManagerObj = FindObjectOfType<GameDataManager> (); 

					gameDataManagerObj.SetAvatarNo (avatarNo);
					FindObjectOfType<Scene_Avatar> ().MoveTitle ();

			}
		}

		public void PressAvatarButton(){
		
			// Ignores repeat presses so pressTime is not reset mid-hold.
			if (!lockObj.activeSelf && !buttonPressFlag && !collectionObj.lockObj.activeSelf) {

					buttonPressFlag = true;

					pressTime = 0.0f;

			}
		}

		public void ReleaseAvatarButton(){
		
			if (!lockObj.activeSelf && buttonPressFlag && !collectionObj.lockObj.activeSelf) {
		
					if (avatarObj == null) {
			
						avatarObj = FindObjectOfType<Scene_Avatar> (); 
				}
		
					// A release under one second selects the avatar; a longer hold only clears the
					// press.
					if (pressTime < 1.0f) {


							SelectAvatar ();

					} else {


					}

					buttonPressFlag = false;
			}

			// The drag flag clears on any release, even when the tile is locked.
			if (buttonDragFlag){
					
					buttonDragFlag = false;
			}
		}

		public void DragAvatarButton(){
		
			// A drag cancels the press, so the following release cannot select.
			if (!lockObj.activeSelf && buttonPressFlag && !buttonDragFlag && !collectionObj.lockObj.activeSelf) {
			
					buttonDragFlag = true;
					buttonPressFlag = false;

			}
		}

		public bool CheckDragFlag(){

				return buttonDragFlag;
		}


		public void SetCollectionObject(){
		
				if (avatarObj == null) {
			
						avatarObj = FindObjectOfType<Scene_Avatar> (); 
				}

				collectionObj.SetCollectionData (avatarNo, lockObjFlag);
				// The enlarged card uses frame sprite 1 at 496x734; BackCollectionObject restores
				// frame 0 at 250x250.
				setImageList [0].spriteName = avatarObj.frameSpriteList [1].name;
				setImageList [0].SetDimensions (496, 734);
				lockObj.SetActive (false);
				collectionObj.gameObject.SetActive (true);
				avatarImage.gameObject.SetActive (false);
			
		}

		/// <summary>
		/// Flips the playback direction on each call, and the first call plays in reverse.
		/// </summary>
		public void SetCollectionAnimator(){
		
				if (!animator_Big_Flag) {

						animObj.speed = -1.0f;
						animator_Big_Flag = true;

					} else {

						animObj.speed = 1.0f;
						animator_Big_Flag = false;
				}

				animObj.Play (0);


		}

		public void BackCollectionObject(){
		
				if (avatarObj == null) {
			
						avatarObj = FindObjectOfType<Scene_Avatar> (); 
				}

				collectionObj.gameObject.SetActive (false);
				setImageList [0].spriteName = avatarObj.frameSpriteList [0].name;
				setImageList [0].SetDimensions (250, 250);
				// The second image shows only when the avatar is unlocked.
				setImageList [1].enabled = !lockObjFlag;
				lockObj.SetActive (lockObjFlag);
				avatarImage.gameObject.SetActive (true);
				checkOutFlag = false;
			
		}



		/// <summary>
		/// While tweenScaleFlag is false, it swaps the content, sets the flag and plays the tween
		/// back. While the flag is true, it only clears nowTweenScaleFlag.
		/// </summary>
		public void CheckSetImage(){
		
				if (tweenScaleFlag) {
			
						nowTweenScaleFlag = false;
			
				} else {
			
						if (setImageFlag) {
				
								SetCollectionObject ();

						} else {
				
								BackCollectionObject ();

						}


						tweenScaleFlag = true;

						tScaleObj.Play (false);

				}
		}

		public void SetScaleCollection(bool value){
		
				if (!nowTweenScaleFlag) {
			
						tweenScaleFlag = false;

						// true leads to BackCollectionObject (small icon); false leads to
						// SetCollectionObject (enlarged card).
						if (value) {
				
								setImageFlag = false;
						} else {

								setImageFlag = true;
						}
			
						nowTweenScaleFlag = true;

			
						tScaleObj.Play (true);	
				}
		}

		public void Check_AreaOut(){
		
				StartCoroutine ("WaitAreaOut");
		}

		/// <summary>
		/// After half a second, shrinks the card back unless areaInFlag has become true.
		/// </summary>
		private IEnumerator WaitAreaOut() {

				yield return new WaitForSeconds (0.5f);

				if (!areaInFlag) {
				
						SetScaleCollection (true);
				}
		}




}
