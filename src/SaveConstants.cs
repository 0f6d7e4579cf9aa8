/*
 * Holds the string keys under which saved values are stored in PlayerPrefs, through SaveHelper.
 * The trailing comment on each key names the type stored under it, which decides the SaveHelper
 * method to pair with it. SaveHelper passes every key through StringEncryptor before it reaches
 * PlayerPrefs. Changing a value here means data saved under the old key is no longer found: HasKey
 * turns false, and every load returns its default. Keys must stay distinct, or two values
 * overwrite each other.
 */
using UnityEngine;

public class SaveConstants 
{
	// Mission 4 - Daily Missions
	public static readonly string activeMission1Index = "asd5y11143"; // int
	public static readonly string activeMission2Index = "ht234rbt32"; // int
	public static readonly string activeMission3Index = "g5412nh251"; // int
	public static readonly string activeMission1CurrentCount = "ebr23h512d"; // int
	public static readonly string activeMission2CurrentCount = "g532g462gn"; // int
	public static readonly string activeMission3CurrentCount = "jytf3e1s1h"; // int
	public static readonly string activeMission1IsCompleted = "gnmhklrty1"; // bool	
	public static readonly string activeMission2IsCompleted = "jh567hyu82"; // bool
	public static readonly string activeMission3IsCompleted = "cbfh63dfgh"; // bool

	/// <summary>
	/// State of the daily mission cycle: current day, whether it is running, and when the next
	/// mission becomes available.
	/// </summary>
	public static readonly string daily_currentDay = "7e00o2wazx"; // int
	public static readonly string daily_isActive = "mmnbvc3401"; // bool
	/// <summary>
	/// SaveHelper has no DateTime method, so a value under this key must go through one of its
	/// string or number methods.
	/// </summary>
	public static readonly string daily_timeForNextMission = "90907876vv"; // DateTime
		
	// User Settings
	public static readonly string musicMute = "asd336ghh3"; // bool
	public static readonly string sfxMute = "ggtynm13s2"; // bool
	/// <summary>
	/// Float keys go through SaveFloat and LoadFloat, which use the invariant culture, so the
	/// decimal separator does not depend on the device locale.
	/// </summary>
	public static readonly string musicVolume = "g6d4h784fb"; // float
	public static readonly string sfxVolume = "uo95fghnm3"; // float
	public static readonly string graphics = "mouewq567g"; // int
	public static readonly string language = "h5tr7ew6qg"; // int
	public static readonly string horizontalControl = "ffdq99oon1"; // int
	public static readonly string verticalControl = "hgy7510nnz"; // int
	public static readonly string verticalInvert = "gherqwaz66"; // bool
	public static readonly string joystickLocation = "hgh63gggnh"; // int
	public static readonly string calibrationOffsetX = "dr5se4aw36"; // float
	public static readonly string calibrationOffsetY = "yuoplm9903"; // float
	public static readonly string sensitivity = "ybnoomqq21"; // float

	// Player Stats
	public static readonly string scoreMultiplier = "dvh75hyrfc"; // int
	
	public static readonly string totalCoins = "bvbbfgt46c"; // int
	public static readonly string totalGems = "fghb55rfgs"; // int
	public static readonly string experience = "aweqwxv890"; // int
	public static readonly string level = "ggbt33y11s"; // int
	public static readonly string rank = "fghy6opj4y"; // int
	
	public static readonly string localMaxScore = "sjut006bnm"; // int

	/// <summary>
	/// Lifetime totals and permanent purchase flags.
	/// </summary>
	public static readonly string lifetimeCoins = "ff46hhnmza"; // int
	public static readonly string lifetimeGems = "vbgt9912z0"; // int
	public static readonly string lifetimeKilledBossCount = "asdfg67891"; // int
	public static readonly string lifetimePlayCount = "ouo9omn622"; // int
	public static readonly string lifetimePlayTime = "fr9kmza771"; // int
	public static readonly string lifetimeResurrected = "j7h5f31a33"; // int
	public static readonly string hasPermanentDoubleCoin = "yyudde776n"; // bool
	public static readonly string hasPermanentRemoveAds = "hgut013211"; // bool
	
	// Upgrades
	public static readonly string saveMeUpgradeCount = "zncg47bfc1"; // int
	public static readonly string cheaperRepairUpgradeCount = "bvndgg13cx"; // int
	public static readonly string gemFinderUpgradeCount = "uu889900fd"; // int
	public static readonly string fuelUpgradeCount = "ee56ggbnm8"; // int
	public static readonly string powerUpInvulnerableUpgradeCount = "hnmjjht544"; // int
	public static readonly string powerUpAutoPilotUpgradeCount = "hngy6hhhjk"; // int
	public static readonly string powerUpMagnetUpgradeCount = "jhgfhgfvb1"; // int
	public static readonly string powerUpDoubleScoreUpgradeCount = "hhccxz1208"; // int
	public static readonly string powerDownHalfScoreUpgradeCount = "ynrc8s821v"; // int
	public static readonly string powerDownDrunkUpgradeCount = "llkklo022s"; // int
	public static readonly string powerDownSkullUpgradeCount = "z89kjh5f4d"; // int
	public static readonly string powerDownRepelUpgradeCount = "mmkoop0xxx"; // int
	
	// Plane Infos
	public static readonly string lastSelectedPlaneIndex = "hjunnmppla"; // int
	public static readonly string planeIsLocked = "hhbneewq40"; // bool
	public static readonly string planeStartHitPoint = "hgnfjrt113"; // int
	public static readonly string planeStartArmor = "hnbvjt684d"; // int
	public static readonly string planeCurrentArmor = "guyex93vgh"; // int
	public static readonly string planeStartFuel = "qqrrbb09xx"; // int 
	public static readonly string planeStartManeuver = "kuvg44azmm"; // int
	public static readonly string planeStartDamage = "jujuhyyg97"; // int

	public static readonly string lastHintIndex = "aaqbbn9191"; // int
	
	// Player Actions
	
	public static readonly string everShownInitialControls = "vxvxcxvx44"; // bool
	public static readonly string isImmersiveModeOn = "nnjuu722qz"; // bool
													
	public static readonly string everConnectedToFacebook = "bgftr9025d"; // bool
	public static readonly string facebookPopupDontShowClicked = "u7833wzxca"; // bool
	public static readonly string lastPlayCountWhenFacebookPopup = "7b4c1zn909"; // int
	public static readonly string everLikedFacebook = "jjkmllo06s"; // bool
	public static readonly string everFollowedTwitter = "uyjhmn9854"; // bool
	public static readonly string everShownGooglePlayPopup = "yyhrreq771"; // bool
	public static readonly string everRatedUs = "cxrfcfdre4"; // bool
	public static readonly string rateUsPopupDontShowClicked = "n9n989n811"; // bool
	public static readonly string lastPlayCountWhenRateUsPopup = "c0c09m9m1a"; // int
	public static readonly string tryToConnectGPGSAtStart = "bbhhuu6666"; // bool

	/// <summary>
	/// Daily video award state, matching the last group of PlayerStats fields.
	/// </summary>
	public static readonly string lifetimeWatchedVideoCount = "qazxcvde77"; // int
	public static readonly string isDailyVideoAwardActive = "eewwqqwwe4"; // bool
	public static readonly string timeForNextDailyVideoAward = "y7t6y7u8bv"; // DateTime
	public static readonly string gamesPlayedAfterLastAd = "hhyynnbbtt"; // int
	public static readonly string lastPlayCountWhenMoreAppsClicked = "bghty89264"; // int

	// Tutorials
	public static readonly string shownPutFingerTutorial = "drtser3egg"; // bool
	public static readonly string shownMoveHorizontalTutorial = "gvf6da3fgj"; // bool
	public static readonly string shownMoveVerticalTutorial = "8u7y6tbxsp"; // bool
	public static readonly string shownTurnLeftTutorial = "bbvvc77y8u"; // bool
	public static readonly string shownTurnRightTutorial = "y7bn4ea1yy"; // bool
	public static readonly string shownLowFuelTutorial = "773578hhgh"; // bool
	public static readonly string shownFuelAheadTutorial = "njk66frtuj"; // bool
 	public static readonly string shownLowHitPointTutorial = "nnmkgg7gg4"; // bool
	public static readonly string shownLowArmorTutorial = "bbnnmmkkl0"; // bool
	public static readonly string shownBossTutorial = "eerrwwq221"; // bool
	public static readonly string shownBossTutorial2 = "vcb0ftbvgt"; // bool
	public static readonly string shownPowerUpTutorial = "hy7631aznb"; // bool
	public static readonly string shownPowerDownTutorial = "89jf3afvm2"; // bool
}
