/// <summary>
/// Two sides, Left and Right, for where damage is taken.
/// </summary>
public enum DamageSide
{
	Left,
	Right
}
