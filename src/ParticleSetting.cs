/*
 * Shows each listed particle object only while the thrown object's current height lies in a band
 * taken from that particle's local y. The check runs every frame, and all particles start hidden.
 */
using UnityEngine;

public class ParticleSetting : MonoBehaviour {
    private ThrowObject jumpObj;
    public GameObject[] particleObjList;
    
    void Start () {
        jumpObj = FindObjectOfType<ThrowObject>();
        foreach( GameObject obj in particleObjList ) {
            obj.SetActive(false);
        }
	}
	
	void Update () {
        CheckJumpValue();
	}

    private void CheckJumpValue() {
        for( int i = 0;i < particleObjList.Length;i++ ) {
            float localPosY = particleObjList[i].transform.localPosition.y;
            // Visible when localY/150 <= height <= localY*1000; for example, localY 300 shows
            // between heights 2 and 300000.
            if( localPosY/150f > jumpObj.GetNowHeight() || localPosY*1000 < jumpObj.GetNowHeight() ) {
                particleObjList[i].SetActive( false );
            }else {
                particleObjList[i].SetActive(true);
            }
        }
    }

}
