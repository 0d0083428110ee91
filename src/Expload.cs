/*
 * Destroys its own game object when the animation-end event calls it.
 */
using UnityEngine;

public class Expload : MonoBehaviour {

	// アニメーション終了後に呼ばれる
	void OnAnimationFinishe()
	{
		Destroy (gameObject);
	}

}
