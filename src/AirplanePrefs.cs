using UnityEngine;

/// <summary>
/// A plane's values, set on each plane prefab. The start values are the bought levels, the max
/// values the upgrade limits.
/// </summary>
public class AirplanePrefs : MonoBehaviour
{
	public string planeName;
	public bool isLocked;
	public bool isIAP;
	public int initialSpeed = 150;

	public int startHitPoint;
	public int maxHitPoint;
	public int startArmor;
	public int currentArmor;
	public int maxArmor;
	public int startFuel;
	public int maxFuel;
	public int startManeuver;
	public int maxManeuver;
	public int startDamage;
	public int maxDamage;
}
