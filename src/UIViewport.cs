/*
 * Each late frame, fits this camera's viewport to the screen box between topLeft and bottomRight
 * as seen by sourceCamera. It then scales orthographicSize by that box's height fraction.
 */
using UnityEngine;


[AddComponentMenu("NGUI/UI/Viewport Camera")]
[ExecuteInEditMode]
[RequireComponent(typeof(Camera))]
public class UIViewport : MonoBehaviour
{
	public Camera sourceCamera;

	public Transform topLeft;

	public Transform bottomRight;

	public float fullSize = 1f;

	private Camera mCam;

	private void Start()
	{
		mCam = base.GetComponent<Camera>();	
		

		if (sourceCamera == null)
		{
			// Falls back to the main camera when none is assigned.
			sourceCamera = Camera.main;
		}
	}

	private void LateUpdate()
	{
		if (topLeft != null && bottomRight != null)
		{
			Vector3 topLeftOnScreen = sourceCamera.WorldToScreenPoint(topLeft.position);
			Vector3 bottomRightOnScreen = sourceCamera.WorldToScreenPoint(bottomRight.position);
			// On a 1000x500 screen, topLeft at (100,400) and bottomRight at (500,100) give a rect
			// of x 0.1, y 0.2, width 0.4 and height 0.6.
			Rect rect = new Rect(topLeftOnScreen.x / Screen.width, bottomRightOnScreen.y / Screen.height, (bottomRightOnScreen.x - topLeftOnScreen.x) / Screen.width, (topLeftOnScreen.y - bottomRightOnScreen.y) / Screen.height);
			float size = fullSize * rect.height;
			// Assigns only on change, so unchanged frames leave the camera alone.
			if (rect != mCam.rect)
			{
				mCam.rect = rect;
			}
			if (mCam.orthographicSize != size)
			{
				mCam.orthographicSize = size;
			}
		}
	}
}
