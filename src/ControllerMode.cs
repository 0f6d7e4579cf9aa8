/// <summary>
/// Controller modes; Static, the only value, is ControlSettings' default for both axes.
/// </summary>
public enum ControllerMode
{
	Static
}
