/*
 * Plain holder for the player's currencies, lifetime totals, purchase flags, upgrade counts and
 * daily video state. No logic lives here; other classes read and change these fields directly.
 */
using UnityEngine;
using System;

public class PlayerStats
{
	// Total Statistics
	public int totalCoins = 0;
	public int totalGems = 0;
	public int experience = 0;
	public int rank = 0;
	public int localMaxScore = 0;

	public int lifetimeCoins = 0;
	public int lifetimeGems = 0;
	public int lifetimeKilledBossCount = 0;
	public int lifetimePlayCount = 0;
	public int lifetimePlayTime = 0;
	public int lifetimeResurrected = 0;
	public bool hasPermanentDoubleCoin = false;
	public bool hasPermanentRemoveAds = false;

	// Multipliers
	public int scoreMultiplier = 10;
	public int level = 1; // CALCULABLE

	// Upgradable Stats
	public int saveMeUpgradeCount = 0;
	public int cheaperRepairUpgradeCount = 0;
	public int gemFinderUpgradeCount = 0;
	public int fuelUpgradeCount = 0;
	public int powerUpInvulnerableUpgradeCount = 0;
	public int powerUpAutoPilotUpgradeCount = 0;
	public int powerUpScorerUpgradeCount = 0;
	public int powerUpMagnetUpgradeCount = 0;
	public int powerUpDoubleScoreUpgradeCount = 0;
	public int powerDownHalfScoreUpgradeCount = 0;
	public int powerDownDrunkUpgradeCount = 0;
	public int powerDownSkullUpgradeCount = 0;
	public int powerDownRepelUpgradeCount = 0;

	// DAILY STUFF
	public int lifetimeWatchedVideoCount = 0;
	public bool isDailyVideoAwardActive = true;
	/// <summary>
	/// Initialised to the local clock when the object is created, so a fresh profile's first daily
	/// video award is due immediately.
	/// </summary>
	public DateTime timeForNextDailyVideoAward = DateTime.Now;
}
