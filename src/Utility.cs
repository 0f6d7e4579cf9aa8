using UnityEngine;

public class Utility
{
	/// <summary>
	/// Each step of 10 costs more as the stat rises: 100 coins plus 2 per point, rounded to 10.
	/// Nothing is left to buy at the max.
	/// </summary>
	public static int CalculateUpgradeCost(int start, int max)
	{
		if (start >= max)
			return 0;

		return Mathf.RoundToInt((100 + start * 2) / 10f) * 10;
	}

	/// <summary>
	/// 5 coins for each point of armour missing from the bought level.
	/// </summary>
	public static int CalculateRepairCost(int current, int start)
	{
		return Mathf.Max(0, start - current) * 5;
	}

	/// <summary>
	/// Every plane sold for coins has the same price.
	/// </summary>
	public static int CalculatePlaneCost()
	{
		return 25000;
	}
}
