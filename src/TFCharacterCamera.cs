/*
 * Tracks the target's y and z plus offset, but keeps the x the target had at Start, so lane
 * changes leave the camera still.
 */
using UnityEngine;



public class TFCharacterCamera : MonoBehaviour {


	public Transform Target;
	public Vector3 offset;


	Transform mCamera;
	Vector3 startPos;
	Vector3 point;
	void Start () {
		mCamera = this.transform;
		startPos = Target.position;
	}

	void LateUpdate () {
		if (null != Target)
		{
			point.x = startPos.x;
			point.y = Target.position.y;
			point.z = Target.position.z;
			mCamera.position = point + offset;
		}
	}
}
