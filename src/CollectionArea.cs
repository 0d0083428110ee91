using UnityEngine;

public class CollectionArea : MonoBehaviour {


		private Scene_Avatar sceneAvatarObj;
		private bool centerAvatarFlag;




	// Use this for initialization
	void Start () {
		
		sceneAvatarObj = FindObjectOfType<Scene_Avatar> ();
		
	}

	// Update is called once per frame
	void Update () {
	
	}

		/// <summary>
		/// Trigger callbacks need colliders on both objects and a Rigidbody on one side.
		/// </summary>
		void OnTriggerEnter(Collider col)
		{

		}

		void OnTriggerExit(Collider col)
		{

		}

		void OnTriggerStay(Collider col)
		{

		}

}
