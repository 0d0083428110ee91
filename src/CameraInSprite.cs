using UnityEngine;

public class CameraInSprite : MonoBehaviour {

	public GameObject changeObj;


	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// changeObj is active only while this renderer is visible to some camera.
	/// </summary>
	void OnBecameInvisible() {

				Debug.Log ("Invisible!");
				changeObj.SetActive (false);   

	}

	void OnBecameVisible() {

				Debug.Log ("Visible");
				changeObj.SetActive (true);

	}


}
