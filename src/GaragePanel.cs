/// <summary>
/// Garage tabs, None, Plane, Shop and FreeCoins, matching the garage tab panels.
/// </summary>
public enum GaragePanel
{
	None,
	Plane,
	Shop,
	FreeCoins
}
