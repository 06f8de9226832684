/*
 * Each LateUpdate sizes this camera's viewport to the screen rectangle between two world-space
 * markers, as seen by a source camera that defaults to the main camera, and scales the
 * orthographic size to match.
 */
using UnityEngine;

/// <summary>
/// Extended functionality for the standard orthographic camera.
/// </summary>


[RequireComponent(typeof(Camera))]
[AddComponentMenu("NGUI/UI/Viewport Camera")]
[ExecuteInEditMode]
public class UIViewport : MonoBehaviour
{
    public Camera sourceCamera;
    public Transform topLeft;
    public Transform bottomRight;
    public float fullSize = 1.0f;

    Camera mCam;

    void Start ()
	{
		mCam = camera;
        if (sourceCamera == null)
            sourceCamera = Camera.main;
    }

	void LateUpdate ()
	{
		if (topLeft != null && bottomRight != null)
		{
			Vector3 topLeftPos = sourceCamera.WorldToScreenPoint(topLeft.position);
			Vector3 bottomRightPos = sourceCamera.WorldToScreenPoint(bottomRight.position);

			// Viewport rects are fractions with origin bottom-left: markers at screen (100,500)
			// and (300,200) on 1000×1000 give x 0.1, y 0.2, width 0.2, height 0.3, and size
			// fullSize × 0.3.
			Rect rect = new Rect(
				topLeftPos.x / Screen.width,
				bottomRightPos.y / Screen.height,
				(bottomRightPos.x - topLeftPos.x) / Screen.width,
				(topLeftPos.y - bottomRightPos.y) / Screen.height);

			float size = fullSize * rect.height;

			if (rect != mCam.rect) mCam.rect = rect;
			if (mCam.orthographicSize != size) mCam.orthographicSize = size;
		}
	}
}
