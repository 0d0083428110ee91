/*
 * Plays a there-and-back position tween for one appearance. The object hides itself at Start; when
 * the forward tween ends it is played in reverse, and when that ends the object deactivates.
 */
using UnityEngine;

public class GoodObject : MonoBehaviour {
	private bool tweenFlag = false;

    public TweenPosition tPosComponent;
    public SpriteRenderer goodSprite;

    void Start() {
        gameObject.SetActive( false );      
    }
	
	void Update() {}

    private bool CheckComponentSet() {
        bool flag;
        if( tPosComponent == null || goodSprite == null ) {
            flag = false;
        }else {
            flag = true;
        }
        return flag;
    }

    /// <summary>
    /// Each call alternates: the first reverses the tween, the second hides the object and clears
    /// the flag so the next activation repeats the cycle. It does nothing unless both references
    /// are assigned.
    /// </summary>
    public void TweenAnimationFinishe() {
        if( CheckComponentSet() ) {
            if( tweenFlag ) {
                tweenFlag = false;
                gameObject.SetActive( false );
            }else {
                tPosComponent.Play( false );
                tweenFlag = true;
            }
        }
    }
}
