using UnityEngine;

/// <summary>
/// Statistics of the running flight. Distances are in thousands of world units.
/// </summary>
public class GameStats
{
	public bool isNewlyReseted = false;
	public int selectedDifficulty = 1;
	public float flyDistance = 0f;
	public float highAltitudeFlyDistance = 0f;
	public float lowAltitudeFlyDistance = 0f;
	public float drunkFlyDistance = 0f;
}
