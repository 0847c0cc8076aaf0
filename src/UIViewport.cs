/*
 * Each frame, fits this camera's viewport to the screen rectangle between two world points seen by
 * a source camera, defaulting to the main camera, and scales orthographic size by that rectangle's
 * height fraction.
 */
using UnityEngine;


[ExecuteInEditMode]
[AddComponentMenu("NGUI/UI/Viewport Camera")]
[RequireComponent(typeof(Camera))]
public class UIViewport : MonoBehaviour
{
	public Camera sourceCamera;
	public Transform topLeft;
	public Transform bottomRight;
	public float fullSize = 1f;

	Camera mCam;

	void Start ()
	{
		mCam = camera;
		if (sourceCamera == null) {
			sourceCamera = Camera.main;
		}
	}
	
	void LateUpdate ()
	{
		if (topLeft != null && bottomRight != null) {
			Vector3 tl = sourceCamera.WorldToScreenPoint (topLeft.position);
			Vector3 br = sourceCamera.WorldToScreenPoint (bottomRight.position);
			
			// Viewport origin is bottom-left, so y comes from the bottom-right point.
			Rect rect = new Rect (tl.x / Screen.width, br.y / Screen.height, (br.x - tl.x) / Screen.width, (tl.y - br.y) / Screen.height);
			float size = fullSize * rect.height;
			
			if (rect != mCam.rect)
				mCam.rect = rect;
			if (mCam.orthographicSize != size)
				mCam.orthographicSize = size;
		}
	}
}
