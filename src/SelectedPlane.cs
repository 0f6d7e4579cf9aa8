/*
 * Tracks one plane's combat state. Hits add damage to a per-side total, and armor both softens
 * each hit and wears down from it. The plane dies when its health or its fuel reaches zero.
 */
using UnityEngine;

public class SelectedPlane
{
	public int index;
	public bool isAlive;
	public float damageLeft;
	public float damageRight;
	public float maxArmor;
	public float currentArmor;
	public float maxHealth;
	public float currentHealth;
	public float maxFuel;
	public float currentFuel;
	public float maneuverability;
	public float planeDamage;
	public ShieldMode shieldMode;
	public float shieldWearOffTime;
	public bool shieldWearOffTimeToBeExtended;
	public bool isShieldWearingOff;
	public int initialSpeed;

	public SelectedPlane ()
	{
		// The max fields are still zero here, so call Reset again once maxHealth and maxFuel are
		// set.
		Reset ();
	}

	public void Reset ()
	{
		isAlive = true;
		damageLeft = 0f;
		damageRight = 0f;
		currentHealth = maxHealth;
		currentFuel = maxFuel;
		shieldMode = ShieldMode.NoShield;
		shieldWearOffTime = 20f;
		isShieldWearingOff = false;
		shieldWearOffTimeToBeExtended = false;
	}

	public void Hit (DamageSide side, float damage)
	{
		if (!isAlive) {
			return;
		}

		// For example, armor 110 and damage 40 give 40 - 40*110/440 = 30; armor of 440 cancels the
		// whole hit.
		float reducedDamage = damage - damage * currentArmor / 440f;

		switch (shieldMode) {
		case ShieldMode.Invulnerable:
			reducedDamage = 0f;
			break;
		case ShieldMode.AutoPilot:
			reducedDamage = 0f;
			break;
		case ShieldMode.Skull:
			// Skull mode skips the armor reduction, so the full raw damage lands.
			reducedDamage = damage;
			break;
		default:
			break;
		}

		if (side == DamageSide.Left) {
			damageLeft += reducedDamage;
		} else {
			damageRight += reducedDamage;
		}
		// Health is rebuilt from both side totals rather than decremented.
		currentHealth = maxHealth - damageLeft - damageRight;
		if (currentHealth <= 0) {
			isAlive = false;
			currentHealth = 0f;
		}

		// Armor loses a fifth of the damage taken, floored at 0; 30 damage costs 6 armor.
		currentArmor = Mathf.Max (0f, currentArmor - reducedDamage / 5f);
	}

	public void DropFuel (float amount)
	{
		currentFuel -= amount;
		if (currentFuel <= 0) {
			isAlive = false;
			currentFuel = 0;
		}
	}
}
