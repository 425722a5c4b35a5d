using UnityEngine;

/// <summary>
/// The hero room's globe: the help spots on it, where the heroes fly to, and where the camera
/// pulls out to.
/// </summary>
public class TFEarth : MonoBehaviour
{
	public Transform[] Allpos = new Transform[0];
	public Transform winpos;
	public Transform Outpos;
}
