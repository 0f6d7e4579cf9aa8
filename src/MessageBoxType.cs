/// <summary>
/// Kinds of message box; MessageBoxManager's OK button quits the game for Quit.
/// </summary>
public enum MessageBoxType
{
	Info,
	Quit,
	Tutorial
}
