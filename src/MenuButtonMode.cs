/// <summary>
/// Whether menu buttons take clicks or a menu animation is still running.
/// </summary>
public enum MenuButtonMode
{
	Ready,
	Animating
}
