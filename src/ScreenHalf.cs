/// <summary>
/// Two values, Left and Right, numbered 0 and 1 in declaration order.
/// </summary>
public enum ScreenHalf
{
	Left,
	Right
}
