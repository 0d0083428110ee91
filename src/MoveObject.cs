/*
 * Flips the object between two facings each time its position tween ends. It also swaps the
 * tween's playback direction so the object travels back and forth. Start caches the rotation and
 * the TweenPosition that TweenFinishe relies on.
 */
using UnityEngine;
using System.Collections;

public class MoveObject : MonoBehaviour {
	public float changeRotationX;				//オブジェクトの回転X軸量
	public float changeRotationY;				//オブジェクトの回転Y軸量
	public float changeRotationZ;				//オブジェクトの回転Z軸量
	public float waitTimeValue = 1.0f;			//回転までの待ち時間
	private Quaternion vecRot;					//オブジェクトの回転量用
    private bool rotationFlag = false;
    private TweenPosition tPos;

	void Start() {
		vecRot = transform.rotation;
        tPos = GetComponent<TweenPosition>();
	}
	
	void Update() {
	}

    /// <summary>
    /// Each wait flips the sign of the three per-axis amounts before adding them to the
    /// quaternion's raw x, y and z components. With X at 5, passes add -5, then +5, and so on, so
    /// the value swings between two states.
    /// </summary>
    private IEnumerator WaitChangeRotation() {
        while (true) {
            yield return new WaitForSeconds(waitTimeValue);
            changeRotationX *= -1;
            changeRotationY *= -1;
            changeRotationZ *= -1;
            vecRot.x += changeRotationX;
            vecRot.y += changeRotationY;
            vecRot.z += changeRotationZ;
            transform.rotation = vecRot;
        }
    }

    /// <summary>
    /// The first call writes 180 into the rotation's y component and plays the tween in reverse.
    /// The next writes 0 and plays it forward, and the calls keep alternating.
    /// </summary>
    public void TweenFinishe() {
        Quaternion vecRot = gameObject.transform.rotation;
        if( !rotationFlag ) {
            vecRot.y = 180f;
            tPos.Play( false );
            rotationFlag = true;
        }else {
            vecRot.y = 0f;
            tPos.Play( true );
            rotationFlag = false;
        }
        gameObject.transform.rotation = vecRot;
    }
}
