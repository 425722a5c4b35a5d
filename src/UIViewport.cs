using UnityEngine;

/// <summary>
/// Attaching this script to a camera will allow sharing of that camera's viewport by multiple scenes.
/// Normally Unity only allows one 3D and one 2D scene, and they both share the same viewport.
/// If you wanted to have multiple 3D scenes AND multiple 2D or NGUI scenes, you would need this.
/// </summary>

[RequireComponent(typeof(Camera))]
[AddComponentMenu("NGUI/UI/Viewport Camera")]
[ExecuteInEditMode]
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
		if (sourceCamera == null) sourceCamera = Camera.main;
	}

	void LateUpdate ()
	{
		if (topLeft != null && bottomRight != null)
		{
			Vector3 tl = sourceCamera.WorldToScreenPoint(topLeft.position);
			Vector3 br = sourceCamera.WorldToScreenPoint(bottomRight.position);		

			// Viewport is normalized; y comes from the bottom-right because screen y grows upward.
			// On 1000x500, tl (100,400) and br (600,100) give (0.1, 0.2, 0.5, 0.6).
			Rect rect = new Rect(tl.x / Screen.width, br.y / Screen.height,
				(br.x - tl.x) / Screen.width, (tl.y - br.y) / Screen.height);

			// Orthographic size scales with the region's height share, e.g. 1 × 0.6 = 0.6.
			float size = fullSize * rect.height;
			if (rect != mCam.rect) mCam.rect = rect;
			if (mCam.orthographicSize != size) mCam.orthographicSize = size;
		}
	}
}
