using UnityEngine;

/// <summary>
/// An on-screen joystick; at most one is current and takes the input.
/// </summary>
public class TFJoysitckBase : MonoBehaviour
{
	public static TFJoysitckBase current;

	public void SetJoystickInstance()
	{
		current = this;
	}

	public void RemoveJoystickInstance()
	{
		current = null;
	}
}
