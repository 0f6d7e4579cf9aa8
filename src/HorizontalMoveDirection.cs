/// <summary>
/// Horizontal steering direction, where None means no turn.
/// </summary>
public enum HorizontalMoveDirection
{
	None,
	Left,
	Right
}
