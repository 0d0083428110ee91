/*
 * Spawns one moving object the first time this spawner's position comes within the top edge of the
 * camera view. It then sets up the spawned object's tween to cross horizontally from movePositionX
 * to its negative at the spawner's starting height. createFlag limits each spawner to a single
 * spawn.
 */
using UnityEngine;

public class MoveObjectsCreate : MonoBehaviour {
    public GameObject ObjectPrefab;
    public Camera cameraObj;
    public float movePositionX = 50f;
    public float moveDuration = 5f;
    public float moveObjScale = 1f;
    private bool createFlag = false;
    private TweenPosition tPosObj;
    private float movePositionY = 50f;

    void Start () {
        // Captures the spawner's starting local height, which SetMoveObject uses for both ends of
        // the tween.
        movePositionY = gameObject.transform.localPosition.y;
	}
	
	void Update () {
        CreateMoveObjects();
	}

    private bool ScreenInCheck() {
        // A viewport y of 1 or less means at or below the top edge, and positions below the bottom
        // edge also pass.
        if(cameraObj.WorldToViewportPoint( transform.position ).y <= 1f ) {
            return true;
        }
        return false;
    }

    private void CreateMoveObjects() {
        if( ScreenInCheck() && !createFlag ) {
            GameObject moveObject = Instantiate(ObjectPrefab);
            tPosObj = moveObject.GetComponent<TweenPosition>();
            SetMoveObject();
            createFlag = true;
        }else if( !ScreenInCheck() && createFlag ) {
        }
    }

    /// <summary>
    /// Needs tPosObj, so it works only after a spawn. With movePositionX 50 and a spawner y of 12,
    /// the tween runs from (50,12) to (-50,12) over moveDuration seconds, and x and y scale are set
    /// to moveObjScale.
    /// </summary>
    public void SetMoveObject() {
        Vector3 size = tPosObj.gameObject.transform.localScale;
        size.x = moveObjScale;
        size.y = moveObjScale;
        tPosObj.gameObject.transform.localScale = size;
        tPosObj.from.x = movePositionX;
        tPosObj.to.x = movePositionX * -1;
        tPosObj.from.y = movePositionY;
        tPosObj.to.y = movePositionY;
        tPosObj.duration = moveDuration;
    }

}
