/*
 * Drives the object's vertical motion each frame through DouageMethod2: while jumpingFlag is set
 * it bounces between 0 and jumpValue, otherwise, once notJumpingFlag is set, it falls linearly.
 * Trigger callbacks for colliders tagged DouageArea switch these flags. PushButtonMethod records a
 * press only while changeFlag is set, which lets OnTriggerStay restart the bounce. The parent
 * object is pinned to its local origin every frame.
 */
using UnityEngine;

public class Douage : MonoBehaviour
{

		// Debug
		private float values;
		private float taikuValue;
		private float saikoValue;
		public float firstSpeed = 3;
		public float jumpValue = 2;
		private float gravity = 9.8f;
		private float angleValue = 90;

		// Use this for initialization
		void Start ()
		{
				values = firstSpeed;
				firstSpeed *= -1;

		}
	
		// Update is called once per frame
		void Update ()
		{
				// debug
				DouageMethod2 ();

		}

		private void DouageMethod ()
		{
				float heightValue = jumpValue * (firstSpeed * firstSpeed) + (firstSpeed * -1) + 2;
				Vector3 pos = transform.localPosition;
				pos.y = heightValue * -1;
				transform.localPosition = pos;
				firstSpeed += 0.05f;
		}

		/*計算式

taiku = 2 * (初速度 * sinθ) /9.8;
saikou = 初速度 * sinθ * taiku - (gravity * (taikui*tiakui)/2;


*/
		private void Taiku ()
		{
				taikuValue = 2 * (firstSpeed * Mathf.Sin (angleValue * Mathf.Deg2Rad)) / gravity;
		}

		private void Saiko ()
		{
				saikoValue = (firstSpeed * Mathf.Sin (angleValue * Mathf.Deg2Rad)) * taikuValue - gravity * (taikuValue * taikuValue) / 2;
		}

		private void DouageMethod2 ()
		{
				if (jumpingFlag) {

						// The absolute cosine keeps y between 0 and jumpValue: with jumpValue 2
						// and jumpSpeed 1, y is 2 at time 0 and 0 near time 1.57.
						transform.position = new Vector3 (0, (Mathf.Abs (Mathf.Cos (Time.time * jumpSpeed)) * jumpValue), 0);
		} else if (notJumpingFlag) {
			// This uses total elapsed time, not time since the switch: at time 10 with the default
			// values, y starts at -20.
			transform.position = new Vector3 (0,Time.time*jumpSpeed*jumpValue*-1 , 0);
				}

				parentObj.transform.localPosition = new Vector3 (0, 0, 0);
		


		}

		//debug
		public GameObject parentObj;
		private bool buttonFlag;
		private bool jumpingFlag = true;
		private bool jumpingFirstFlag = true;
		private float jumpSpeed = 1;
		private bool changeFlag = true;
		private bool notJumpingFlag;

		private void OnTriggerEnter (Collider col)
		{
				if (col.tag.Equals ("DouageArea")) {
						// decision

						changeFlag = true;
						notJumpingFlag = true;


						// debug
						if (!jumpingFirstFlag) {

								jumpingFlag = false;

						}
				}
		}

		private void OnTriggerExit (Collider col)
		{
				if (col.tag.Equals ("DouageArea")) {


						if (jumpingFirstFlag) {
								jumpingFirstFlag = false;

						}

						if (!buttonFlag) {

								// Leaving the area without a press stops the bounce, and the
								// notJumpingFlag set on entry then makes the object fall.
								jumpingFlag = false;

						}
			
						changeFlag = false;
						buttonFlag = false;
				}
		}


		private void OnTriggerStay (Collider col)
		{
				if (col.tag.Equals ("DouageArea")) {
						if (!jumpingFirstFlag && changeFlag && buttonFlag) {


								if (jumpSpeed < 0.5) {
										jumpSpeed = 0.5f;
								}

								Vector3 pos = transform.position;

								transform.position = pos;

								changeFlag = false;
								jumpingFlag = true;
				notJumpingFlag = false;
						}
						
				}

		}

		public void PushButtonMethod ()
		{
				if (changeFlag) {
						buttonFlag = true;
				}
		}

}
