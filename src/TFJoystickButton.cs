/// <summary>
/// The joystick of the screens driven by the confirm button.
/// </summary>
public class TFJoystickButton : TFJoysitckBase
{
}
