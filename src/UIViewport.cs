/*
 * Each late update, fits this camera's viewport to the screen box between topLeft and bottomRight
 * as seen by sourceCamera, which defaults to Camera.main. It also sets the orthographic size to
 * fullSize times that box's normalized height.
 */
using UnityEngine;

[RequireComponent(typeof(Camera))]
[ExecuteInEditMode]
[AddComponentMenu("NGUI/UI/Viewport Camera")]
public class UIViewport : MonoBehaviour
{
    public Camera sourceCamera;
    public Transform topLeft;
    public Transform bottomRight;
    public float fullSize = 1f;
    private Camera mCam;

    private void Start()
    {
        mCam = GetComponent<Camera>();
        if (sourceCamera == null)
            sourceCamera = Camera.main;
    }

    private void LateUpdate()
    {
        if (topLeft != null && bottomRight != null)
        {
            Vector3 scrTL = sourceCamera.WorldToScreenPoint(topLeft.position);
            Vector3 scrBR = sourceCamera.WorldToScreenPoint(bottomRight.position);
            // Screen y grows upward, so the rect starts at the bottom-right's y. With TL (100,500)
            // and BR (300,200) on 800x600, the rect is (0.125, 0.333, 0.25, 0.5).
            Rect rect = new Rect(scrTL.x / Screen.width, scrBR.y / Screen.height,
                                    (scrBR.x - scrTL.x) / Screen.width,
                                    (scrTL.y - scrBR.y) / Screen.height);
            float size = fullSize * rect.height;

            // Assigns only on change, so unchanged frames leave the camera untouched.
            if (rect != mCam.rect) mCam.rect = rect;
            if (mCam.orthographicSize != size) mCam.orthographicSize = size;
        }
    }
}
