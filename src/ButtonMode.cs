/// <summary>
/// What an activation button does when it is pressed.
/// </summary>
public enum ButtonMode
{
	None,
	HideSelf,
	ToggleAndStay,
	OpenURLAndStay
}
