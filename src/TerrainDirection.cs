/// <summary>
/// StepToNext picks only Straight, Left or Right; GetTerrainCount counts Both as Straight.
/// </summary>
public enum TerrainDirection
{
	Straight,
	Left,
	Right,
	Both
}
