/*
 * Drives a tap-to-jump object: a position tween raises it, and when that finishes the tween plays
 * in reverse to drop it. A tap made while the object is inside a trigger tagged DouageArea starts
 * a new jump, sized by JumpTween from the height at the moment of the tap. Update reads input and
 * gates taps with flags that the trigger callbacks set, and TweenOnFinished switches between rise
 * and fall. A fall that ends without a new jump resets the view and can report game over to
 * Scene_Main, while the camera zoom and marker scales follow the height every frame.
 */
using UnityEngine;
using System.Collections;
public class ThrowObject : MonoBehaviour
{
	private Rigidbody myRigidbody ;
	/// <summary>
	/// Set on entering the area after the first jump, and cleared by a jump or by the first exit; a
	/// tap only jumps while it is true.
	/// </summary>
	private bool jumpOKFlag ;

	public Camera cameraObj ;
	public GameObject originPositionObj ;
	/// <summary>
	/// Stays true until the object first leaves the area; until then, taps only enable the tween.
	/// </summary>
	private bool firstJumpFlag = true ;

	public SpriteRenderer spriteObj ;
	private float addPowerValue = 10f;
	/// <summary>
	/// Multiplier taken from the tap height in PushButtonMethod, kept between 0.5 and 2.
	/// </summary>
	private float plusAlphaValue = 1f;
	/// <summary>
	/// Peak height of the tween; it is multiplied on each jump and never goes below 7.
	/// </summary>
	private float jumpValue = 7f ;

	private Scene_Main gameMainObj ;

	private bool tweenFlag = true ;
	private float tweenWaitTime = 1f ;
	private float tweenFromValue = 2f;
	public float upMaxValue = 1.5f ;
	/// <summary>
	/// True while rising and false once the fall starts; a rejected tap only locks input while this
	/// is false.
	/// </summary>
	private bool jumpUpFlag = true ;
	private bool gameStartFlag = false ;
	public GameObject lineObj ;
	public Canvas lineTextObj ;

	public GameObject highScoreObj ;
	public Canvas highScoreTextObj ;
	public GameObject backgroundObj ;

	float rotationSpeed ;

	private bool touchOKFlag ;
	private float oldHeight ;
	private float nowHeight ;
	private float maxHeight ;
	private bool gravityChangeFlag ;
	private bool heightDownFlag ;
	private bool jumpWaitFlag ;


	private float addGravityValue ;
	private TweenPosition tPos ;
	private bool gameOverFlag ;
	private bool tweenJumpFlag ;
	private bool areaExitFlag ;
	private bool touchWaitFlag ;
	private bool colEnterFlag ;
	private bool colStayFlag ;
	/// <summary>
	/// Seconds left on the input lock; taps are refused until it reaches zero.
	/// </summary>
	private float minusTimeValue ;
	private bool touchCheckFlag ;

	public float levelJumpValue ;
	public float bonusValue_JumpNormal ;
	public float bonusValue_JumpCritical ;
	public float bonusValue_DropSpeed ;
	/// <summary>
	/// Duration of the last rise, saved when the fall starts and used as the base for the next
	/// jump's duration.
	/// </summary>
	private float nowDuration ;


	// Use this for initialization
	void Start () {
		// Scene_Main has to be found first, because Update calls it every frame.
		SettingThrowObject ();
		myRigidbody = gameObject.GetComponent<Rigidbody> ();
		tPos = gameObject.GetComponent<TweenPosition>() ;
		tPos.enabled = false ;
		Vector3 nowObjPos = gameObject.transform.localPosition ;
		nowObjPos.y = 2.5f ;
		gameObject.transform.localPosition = nowObjPos ;
	}

	// Update is called once per frame
	void Update () {
		CheckObj_OriginLength();
		CheckNowMaxHeightLine();

		// A tap inside the area counts in its own frame, whether or not a physics step
		// (OnTriggerStay) runs in that frame.
		if((Input.GetMouseButtonDown(0) || Input.GetMouseButtonUp(0)) && !areaExitFlag && !touchWaitFlag){
			touchOKFlag = true;
		}
		if(Input.touchCount > 0)
		{
			// Before the first exit, or while the tween is off, a tap only enables the tween and
			// hides the start board.
			if(!firstJumpFlag && tPos.enabled){
				// A tap counts only when made inside the area (touchOKFlag) and entering the area has
				// set jumpOKFlag; a rejected tap while falling locks input for 5 seconds.
				if(touchOKFlag && !touchWaitFlag && minusTimeValue <= 0f && jumpOKFlag){
					PushButtonMethod ();
				}else if(!jumpUpFlag){
					touchWaitFlag = true;
					minusTimeValue = 5f;
				}

			}else{
				tPos.enabled = true ;
				gameMainObj.SetStartImageBoard(false);
			}
		}
		// Same logic for the mouse; if both paths fire in one frame, the first jump clears
		// jumpOKFlag and sets jumpUpFlag, so the second path neither jumps again nor locks input.
		if(Input.GetMouseButtonDown(0) || Input.GetMouseButtonUp(0)){
			if(!firstJumpFlag && tPos.enabled){
				if(touchOKFlag && !touchWaitFlag && minusTimeValue <= 0f && jumpOKFlag){
					PushButtonMethod ();
				}else if(!jumpUpFlag){
					touchWaitFlag = true;
					minusTimeValue = 5f;
				}


			}else{
				tPos.enabled = true ;
				gameMainObj.SetStartImageBoard(false);
			}
		}
		RotationJampObject();

		// maxHeight holds the peak reached since the last jump; PushButtonMethod reads it and then
		// resets it to 0.
		nowHeight = gameObject.transform.position.y ;
		if(maxHeight < nowHeight){
			maxHeight = nowHeight ;
		}
		// Once the countdown reaches zero or less, touchWaitFlag clears on the next frame.
		if(minusTimeValue > 0f){
			minusTimeValue -= Time.deltaTime ;
		}else if(touchWaitFlag){
			touchWaitFlag = false ;
			minusTimeValue = 0f ;

		}

		// While rising, the countdown is zeroed, so any lock ends on the following frame.
		if(jumpUpFlag){
			if(minusTimeValue != 0f){
				minusTimeValue = 0f;
			}
		}

	}





	public void ThrowObjectMethod(){
		float xPow = 0f ;

		// After the first jump, the force grows by the tap-height multiplier and the spin is
		// re-randomised.
		if(!firstJumpFlag){
			addPowerValue *= plusAlphaValue ;
			this.rotationSpeed = Random.Range(-20f,20f);
		}

		// The force is never below 1000; for example, 10 × 2 = 20 is raised to 1000.
		if(addPowerValue<1000){
			addPowerValue = 1000;
		}
		myRigidbody.AddForce(xPow,addPowerValue,0);          // 上の方向に攻撃
		myRigidbody.mass = 1f;
		gravityChangeFlag = true;

	}


	void OnTriggerEnter(Collider col){
		if(col.tag.Equals("DouageArea")){
			areaExitFlag = false ;

			// Each re-entry after the first jump needs a fresh tap inside the area before it can
			// jump.
			if (!firstJumpFlag) {
				touchOKFlag = false;
				jumpOKFlag = true;
			}
		}
	}

	void OnTriggerExit(Collider col){
		if(col.tag.Equals("DouageArea")){
			areaExitFlag = true ;
			// Only the first exit arms the game; from then on, taps follow the jump rules.
			if(firstJumpFlag){
				firstJumpFlag = false;

				gameStartFlag = true ;
				jumpOKFlag = false;
			}
		}
	}


	void OnTriggerStay(Collider col){
		if(col.tag.Equals("DouageArea") && !touchWaitFlag){
			// Lets a tap seen during a physics step inside the area mark touchOKFlag, which
			// WaitGameOver checks.
			if (Input.GetMouseButtonDown (0) || Input.GetMouseButtonUp (0)) {
				if(!touchWaitFlag){
					touchOKFlag = true;
				}
				
			}
		}
	}

	public void PushButtonMethod(){

		if(jumpOKFlag && !touchWaitFlag){
			// Ten percent of the peak, so a peak of 20 gives 2; AddObjectMass later adds this
			// value to gravity.
			addGravityValue = maxHeight*0.1f ;


			Physics.gravity = new Vector3 (0, 0f - 100f , 0);
			maxHeight = 0 ;
			myRigidbody.velocity = Vector3.zero;

			float nowHeight = gameObject.transform.position.y ;
			// A tap at height 2 gives 2 - |1 - 1| = 2, at height 0 gives 1, and at height 6 gives
			// 0, which is raised to 0.5.
			float jumpFrom = tweenFromValue - Mathf.Abs(1f - nowHeight*0.5f);
			if(jumpFrom <= 0.5f){
				jumpFrom = 0.5f;
			}
			plusAlphaValue = jumpFrom ;
			this.JumpTween();
			jumpOKFlag = false;
			gameMainObj.JumpingImageChange();
			jumpUpFlag = true ;
		}

	}


	void CheckObj_OriginLength(){
		float startCameraSizeValue = 5f ;
		float startCameraPointValue = 4.6f;
		float divValue = 0.82f ;
		// Above 7.5, the zoom is 0.9 × the height over the origin; for example, y = 15 with the
		// origin at 0 gives a size of 13.5.
		if(gameObject.transform.position.y >= 7.5){
			cameraObj.orthographicSize = (gameObject.transform.position.y - originPositionObj.transform.position.y)*0.5f + (gameObject.transform.position.y - originPositionObj.transform.position.y )*0.4f ;
			Vector3 cameraTestPos = cameraObj.transform.localPosition ;
			// With a size of 13.5, the camera y is (13.5 - 5) × 0.82 + 4.6 = 11.57.
			cameraTestPos.y = (cameraObj.orthographicSize - startCameraSizeValue)*divValue + startCameraPointValue ;
			cameraObj.transform.position = cameraTestPos;

			// Markers scale with a fifth of the size, so 13.5 gives 2.7 (2.5 for the high-score
			// marker).
			float addValue = cameraObj.orthographicSize*2f *0.1f;
			lineObj.transform.localScale = new Vector3(addValue,addValue) ;
			lineTextObj.transform.localScale = new Vector3(addValue,addValue) ;

			highScoreObj.transform.localScale = new Vector3(addValue-0.2f,addValue-0.2f);
			highScoreTextObj.transform.localScale = new Vector3(addValue,addValue) ;


			// Above 50, the object grows with height; y = 80 gives a scale of 0.8.
			if(gameObject.transform.position.y > 50f){
				float zisinSpan = gameObject.transform.position.y *0.01f ;
				Vector3 objScale = new Vector3(zisinSpan,zisinSpan) ;
				gameObject.transform.localScale = objScale ;
			}
		}
	}

	/// <summary>
	/// Repeats the zoom update about every 0.01 s for as long as the coroutine runs.
	/// </summary>
	IEnumerator CameraSizeChange(){
		while (true) {
			CheckObj_OriginLength ();
			yield return new WaitForSeconds (0.01f);
		}
	}

	private void SettingThrowObject(){
		gameMainObj = GameObject.FindObjectOfType<Scene_Main>() ;
	}


	void CheckNowMaxHeightLine (){
		gameMainObj.CheckMaxHeight(gameObject.transform.position.y) ;
	}


	void RotationJampObject (){
		gameObject.transform.Rotate(gameObject.transform.forward,rotationSpeed);
	}


	private bool JumpColliderCheck(){
		// Tests for a collider between the local position and 70% of it, measured toward the
		// origin.
		bool checkOKFlag = Physics.Linecast(gameObject.transform.localPosition, gameObject.transform.localPosition - gameObject.transform.localPosition *0.3f);
		return checkOKFlag;
	}

	/// <summary>
	/// A tap registered within the 0.08 s delay sets touchOKFlag, and the game is then not ended.
	/// </summary>
	IEnumerator WaitGameOver(){
		yield return new WaitForSeconds(0.08f);
		if(!touchOKFlag && jumpOKFlag) {
			gameMainObj.PlayGameOver ();
			jumpOKFlag = false;

			//カメラを揺らす
			iTween.ShakePosition(cameraObj.gameObject,iTween.Hash("y",0.6f,"time",0.5f));

			gameObject.SetActive (false);
		}
		
	}



	/// <summary>
	/// After 1 s, the extra pull grows by 0.1%; an extra of 2 becomes 2.002, giving a gravity of
	/// -102.002.
	/// </summary>
	IEnumerator AddObjectMass(){
		yield return new WaitForSeconds(1f);
		addGravityValue *= 1.001f ;
		Physics.gravity = new Vector3(0f,-100f + addGravityValue*-1,0f);
	}

	/// <summary>
	/// Each loop pass waits two tween durations, moves the object to (0,1,0), waits 1 s, and then
	/// either replays the rise or ends the game.
	/// </summary>
	IEnumerator AddTweenJump(){
		while(tweenFlag){

			yield return new WaitForSeconds(tweenWaitTime*2);
			gameObject.transform.position = new Vector3(0,1f,0) ; //強制移動！

			yield return new WaitForSeconds(1f);
			if(!jumpOKFlag){
				tPos.enabled = true;
				jumpValue *= plusAlphaValue ;
				if(jumpValue < 7f){
					jumpValue = 7f ;
				}
				tPos.from.y = tweenFromValue;
				tPos.to.y = jumpValue;
				// The duration grows only slightly with the peak: a peak of 10 gives 1.0005 s.
				tPos.duration = 1f + jumpValue*0.00005f ;


				tweenWaitTime = tPos.duration ;
				tweenJumpFlag = true ;
				tPos.Play(true);
			}else if(!touchOKFlag && jumpOKFlag && !tweenJumpFlag){
				
					gameOverFlag = true;
				gameObject.SetActive (false);
					//ゲームオーバーのフレームワーク呼ぶ
				
					gameMainObj.PlayGameOver();
					jumpOKFlag = false;
					iTween.ShakePosition(cameraObj.gameObject,iTween.Hash("y",0.6f,"time",0.5f));

				tweenFlag = false ;
			}else{
				tPos.enabled = true;
				jumpValue *= plusAlphaValue ;
				if(jumpValue < 7f){
					jumpValue = 7f ;
				}
				tPos.from.y = tweenFromValue;
				tPos.to.y = jumpValue;
				tPos.duration = 1f + jumpValue*0.00005f ;
				
				
				tweenWaitTime = tPos.duration ;
				tweenJumpFlag = true ;
				tPos.Play(true);
			}
		}



	}



	//自由落下直後
	public void TweenOnFinished(){
		// A false tweenJumpFlag means a rise just finished, so the tween is reversed to start the
		// fall.
		if(!tweenJumpFlag){
			float nowDura = tPos.duration ;
			nowDuration = tPos.duration ;
			// The fall is longer by the drop bonus fraction; for example, 1 s with 0.2 gives 1.2
			// s.
			nowDura += nowDura*bonusValue_DropSpeed ;
			tPos.duration = nowDura;
			tPos.Play(false);
			tweenJumpFlag = true ;
			jumpUpFlag = false ;
		}else{
			// A fall that finishes without a new jump resets the object and camera, then lets
			// WaitGameOver decide.
			Vector3 nowPos = gameObject.transform.localPosition ;
			Vector3 nowScale = gameObject.transform.localScale ;
			nowPos.y = 2f ;
			nowScale.x = 0.5f ;
			nowScale.y = 0.5f ;
			gameObject.transform.localPosition = nowPos ;
			gameObject.transform.localScale = nowScale ;

			Vector3 nowCameraPos = cameraObj.transform.localPosition ;
			nowCameraPos.y = 4.2f ;
			cameraObj.transform.position = nowCameraPos ;
			cameraObj.orthographicSize = 4.5f ;
			cameraObj.transform.localPosition = nowCameraPos ;



			StartCoroutine("WaitGameOver");
		}
	}


	void JumpTween (){
			float jampAddPower = 0f ;
			// The tap-height multiplier compounds the peak, with a minimum of 7.
			jumpValue *= plusAlphaValue ;

			if(jumpValue < 7f){
				jumpValue = 7f ;
			}
			// Example: a peak of 7 with a multiplier of 2 gives 14; a level value of 0.1 makes it
			// 15.4, and a critical bonus of 0.2 adds 3.08, for 18.48.
			jumpValue = jumpValue + (jumpValue*levelJumpValue) ;
			if(CheckJumpUpValue()){
				jampAddPower = (jumpValue)*bonusValue_JumpCritical;
			}else{
				jampAddPower = (jumpValue)*bonusValue_JumpNormal;
			}
			jumpValue += jampAddPower ;
			
			tPos.from.y = tweenFromValue;
			tPos.to.y = jumpValue;
			float nowDura = nowDuration;
			// With nowDuration = 0 and a multiplier of 2, this gives 0.5, which is raised to 1 s.
			nowDura += plusAlphaValue - 1.5f;
		if(nowDura < 1f){
			nowDura = 1f;
		}
			tPos.duration = nowDura ;

			
			tweenWaitTime = tPos.duration ;
			// Clearing the flag makes TweenOnFinished treat the end of this rise as the start of
			// the fall.
			tweenJumpFlag = false ;
			tPos.Play(true);

		if(!firstJumpFlag){
			this.rotationSpeed = Random.Range(-10f,10f);
		}

	}





	/// <summary>
	/// Blocks taps for 2 s by holding touchWaitFlag.
	/// </summary>
	IEnumerator TouchWait(){
		touchWaitFlag = true;
		yield return new WaitForSeconds(2f);
		touchWaitFlag = false;
		
	}


	public bool CheckJumpUpValue(){

		bool flag = false;
		// A critical jump needs a multiplier of at least upMaxValue; with 1.5, that means a tap
		// height between 1 and 3.
		if(plusAlphaValue >= upMaxValue){
			flag = true ;
		}
		return flag ;
	}

	public void SetBonusValue(float bonusNormal,float bonusCritical,float bonusDrop){
		this.bonusValue_JumpNormal = bonusNormal ;
		this.bonusValue_JumpCritical = bonusCritical ;
		this.bonusValue_DropSpeed = bonusDrop ;
	}

	/// <summary>
	/// Returns the height sampled in the most recent Update.
	/// </summary>
	public float GetNowHeight(){
		return nowHeight;
	}
}
