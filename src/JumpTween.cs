/*
 * Makes the attached position tween grow over time. Every two tween durations, the target height
 * rises by one unit and the duration shrinks by 0.1 seconds, but never below 0.1.
 */
using UnityEngine;
using System.Collections;

public class JumpTween : MonoBehaviour {
    private TweenPosition tPos;
    private float jumpValue = 2f;

	void Start () {
        tPos = gameObject.GetComponent<TweenPosition>();
        StartCoroutine("AddTweenJump");
	}
	
	void Update () {
	}

    //一定時間が経つと、アバターのジャンプ力が上がる処理
    private IEnumerator AddTweenJump() {
        while (true) {
            // The wait uses the current duration, so it shortens too: a first duration of 1 gives
            // waits of 2, 1.8, 1.6 seconds and so on.
            yield return new WaitForSeconds(tPos.duration*2);
            jumpValue ++;
            tPos.to.y = jumpValue;
            tPos.duration = Mathf.Max(tPos.duration - 0.1f, 0.1f);
        }
    }
}
