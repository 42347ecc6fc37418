using UnityEngine;

[RequireComponent(typeof(Camera))]
[AddComponentMenu("NGUI/UI/Viewport Camera")]
[ExecuteInEditMode]
public class UIViewport : MonoBehaviour
{
	/// <summary>
	/// Source camera used to determine where it should be placed.
	/// </summary>

	public Camera sourceCamera;

	/// <summary>
	/// Optional top-left corner of the area, in world space.
	/// </summary>

	public Transform topLeft;

	/// <summary>
	/// Optional bottom-right corner of the area, in world space.
	/// </summary>

	public Transform bottomRight;

	public float fullSize = 1f;

	Camera mCam;

	void Start ()
	{
		mCam = camera;
		if (sourceCamera == null) sourceCamera = Camera.main;
	}

	void LateUpdate ()
	{
		// Without both corners the camera keeps its current rect and size.
		if (topLeft != null && bottomRight != null)
		{
			Vector3 tl = sourceCamera.WorldToScreenPoint(topLeft.position);
			Vector3 br = sourceCamera.WorldToScreenPoint(bottomRight.position);
			// Screen y grows upward, so bottom-right sets y. Screen 1000x500, tl (100,400), br
			// (300,100) gives rect (0.1, 0.2, 0.2, 0.6).
			Rect rect = new Rect(tl.x / Screen.width, br.y / Screen.height,
			(br.x - tl.x) / Screen.width, (tl.y - br.y) / Screen.height);
			
			// With fullSize 1, a rect height of 0.6 gives orthographic size 0.6.
			float rectHieght =  rect.height * fullSize;
			
			if (rect != mCam.rect) mCam.rect = rect;
			if (mCam.orthographicSize != rectHieght)
				mCam.orthographicSize = rectHieght;
		}
	}
}
