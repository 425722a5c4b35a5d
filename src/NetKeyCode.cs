/// <summary>
/// Key values that the NetData player queries return; keyok starts a hero's flight.
/// </summary>
public enum NetKeyCode
{
	keynone,
	keyok,
	keyup,
	keydown,
	keyleft,
	keyright,
	keyesc
}
