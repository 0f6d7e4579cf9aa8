/// <summary>
/// Goal kinds: coins spent, or repairs made in the garage.
/// </summary>
public enum MissionType
{
	SpendCoins,
	Repair
}
