/// <summary>
/// Event kinds passed to EventDisplayer.DisplayEvent, which shows every kind the same way.
/// </summary>
public enum EventDisplayType
{
	InfoEvent
}
