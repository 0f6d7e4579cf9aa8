/*
 * Maps game state held in scene components and global objects to and from keyed values in
 * SaveHelper, in matched Load/Save pairs that use the same SaveConstants keys, so a value saved by
 * one method is read back by its partner. Load methods pass an explicit default with each read,
 * and that default decides what a fresh install or a wiped save starts with. Several methods look
 * up scene objects by name at call time, so they only work once "Audio Manager" or "Main Manager"
 * exists in the loaded scene. Writing to disc is a separate step, done through SaveAllGameData.
 */
using UnityEngine;

/// <summary>
/// Holds no fields and only static methods, so every call reads or writes the shared SaveHelper
/// store and the global objects directly.
/// </summary>
public class SaveManager
{

    /// <summary>
    /// Deletes every stored key. Afterwards LoadLanguage takes its device-language branch again,
    /// and the other Load methods rely on the default arguments they pass.
    /// </summary>
    public static void ResetGameData()
    {
        SaveHelper.DeleteAllKeys();
    }

    /// <summary>
    /// None of the Save methods in this class call this, so it is invoked on its own once their
    /// values are in place.
    /// </summary>
    public static void SaveAllGameData()
    {
        SaveHelper.WriteToDisc();
    }

    /// <summary>
    /// Picks the UI language. A stored choice wins; otherwise the device language decides, and that
    /// result is stored at once.
    /// </summary>
    public static void LoadLanguage()
    {
        if (SaveHelper.HasKey(SaveConstants.language))
        {
            // The HasKey check above means a value is stored here, so the "English" fallback is
            // not the path a first launch takes.
            Localization.instance.currentLanguage = SaveHelper.LoadString(SaveConstants.language, "English");
        }
        else
        {
            // Only Turkish maps to itself, and every other device language becomes English; a
            // German device, for example, gets "English".
            SystemLanguage deviceLanguage = Application.systemLanguage;

            if (deviceLanguage == SystemLanguage.Turkish)
            {
                Localization.instance.currentLanguage = "Turkish";
            }
            else
            {
                Localization.instance.currentLanguage = "English";
            }

            // Storing the detected language makes the next launch take the HasKey branch, so a
            // later change of device language no longer changes the game language.
            SaveLanguage();
        }
    }

    /// <summary>
    /// Writes the current language under the same key LoadLanguage checks; LoadLanguage calls it
    /// after device detection.
    /// </summary>
    public static void SaveLanguage()
    {
        SaveHelper.SaveString(SaveConstants.language, Localization.instance.currentLanguage);
    }

    /// <summary>
    /// Loads audio, graphics, control and immersive settings and applies the two that need an
    /// explicit call. It mirrors SaveSettings key for key.
    /// </summary>
    public static void LoadSettings()
    {
        // Find matches the exact object name. If no active object is named "Audio Manager", Find
        // returns null and GetComponent throws, so the scene must be loaded first.
        AudioManager audioManager = GameObject.Find("Audio Manager").GetComponent<AudioManager>();

        // Defaults are sound on and both volumes at full (1f).
        audioManager.MusicMute = SaveHelper.LoadBool(SaveConstants.musicMute, false);
        audioManager.SfxMute = SaveHelper.LoadBool(SaveConstants.sfxMute, false);
        audioManager.MusicVolume = SaveHelper.LoadFloat(SaveConstants.musicVolume, 1f);
        audioManager.SfxVolume = SaveHelper.LoadFloat(SaveConstants.sfxVolume, 1f);

        // The enum is stored as its int value and cast back without range checks, so reordering or
        // renumbering GraphicsQuality members would change what existing saves mean. Medium is the
        // default.
        Globals.graphicsQuality = (GraphicsQuality)SaveHelper.LoadInt(SaveConstants.graphics, (int)GraphicsQuality.Medium);
        // Setting the field alone does not change rendering. This call applies the value just
        // loaded, so it must come after the assignment.
        Globals.AdjustGraphicsQuality();

        // Uses the same int-stored enum pattern as graphics. Both axes default to Static, and the
        // joystick defaults to the right half.
        Globals.controlSettings.horizontalControllerMode = (ControllerMode)SaveHelper.LoadInt(SaveConstants.horizontalControl, (int)ControllerMode.Static);
        Globals.controlSettings.verticalControllerMode = (ControllerMode)SaveHelper.LoadInt(SaveConstants.verticalControl, (int)ControllerMode.Static);
        Globals.controlSettings.verticalInvert = SaveHelper.LoadBool(SaveConstants.verticalInvert, false);
        Globals.controlSettings.joystickLocation = (ScreenHalf)SaveHelper.LoadInt(SaveConstants.joystickLocation, (int)ScreenHalf.Right);
        // Calibration defaults are 0 on X and -0.7 on Y; sensitivity defaults to 0.5.
        Globals.controlSettings.calibrationOffsetX = SaveHelper.LoadFloat(SaveConstants.calibrationOffsetX, 0);
        Globals.controlSettings.calibrationOffsetY = SaveHelper.LoadFloat(SaveConstants.calibrationOffsetY, -0.7f);
        Globals.controlSettings.sensitivity = SaveHelper.LoadFloat(SaveConstants.sensitivity, 0.5f);

        Globals.isImmersiveModeOn = SaveHelper.LoadBool(SaveConstants.isImmersiveModeOn, false);
        // As with graphics quality, the flag takes effect only through this call after it is set.
        Globals.ApplyImmersiveMode();
    }

    /// <summary>
    /// Writes the same keys LoadSettings reads, with enums saved as ints. Nothing is applied here;
    /// the values are only stored.
    /// </summary>
    public static void SaveSettings()
    {
        // Needs the same "Audio Manager" object as LoadSettings. The audio values come from it,
        // and the rest come from Globals.
        AudioManager audioManager = GameObject.Find("Audio Manager").GetComponent<AudioManager>();

        SaveHelper.SaveBool(SaveConstants.musicMute, audioManager.MusicMute);
        SaveHelper.SaveBool(SaveConstants.sfxMute, audioManager.SfxMute);
        SaveHelper.SaveFloat(SaveConstants.musicVolume, audioManager.MusicVolume);
        SaveHelper.SaveFloat(SaveConstants.sfxVolume, audioManager.SfxVolume);

        SaveHelper.SaveInt(SaveConstants.graphics, (int)Globals.graphicsQuality);

        SaveHelper.SaveInt(SaveConstants.horizontalControl, (int)Globals.controlSettings.horizontalControllerMode);
        SaveHelper.SaveInt(SaveConstants.verticalControl, (int)Globals.controlSettings.verticalControllerMode);
        SaveHelper.SaveBool(SaveConstants.verticalInvert, Globals.controlSettings.verticalInvert);
        SaveHelper.SaveInt(SaveConstants.joystickLocation, (int)Globals.controlSettings.joystickLocation);
        SaveHelper.SaveFloat(SaveConstants.calibrationOffsetX, Globals.controlSettings.calibrationOffsetX);
        SaveHelper.SaveFloat(SaveConstants.calibrationOffsetY, Globals.controlSettings.calibrationOffsetY);
        SaveHelper.SaveFloat(SaveConstants.sensitivity, Globals.controlSettings.sensitivity);

        SaveHelper.SaveBool(SaveConstants.isImmersiveModeOn, Globals.isImmersiveModeOn);
    }

    /// <summary>
    /// Restores three active mission slots and the daily mission state. Slot indices must be loaded
    /// before their missions are looked up, because the lookups use them.
    /// </summary>
    public static void LoadActiveMissions()
    {
        MissionManager missionManager = GameObject.Find("Main Manager").GetComponent<MissionManager>();

        // Defaults 1, 2 and 3 fill the slots on a fresh save. Each stored index must be a valid
        // position in missionList, or the lookups below throw.
        missionManager.activeMissionList[0] = SaveHelper.LoadInt(SaveConstants.activeMission1Index, 1);
        missionManager.activeMissionList[1] = SaveHelper.LoadInt(SaveConstants.activeMission2Index, 2);
        missionManager.activeMissionList[2] = SaveHelper.LoadInt(SaveConstants.activeMission3Index, 3);

        // Each slot's freshly loaded index selects the mission whose progress is restored below.
        Mission activeMission1 = missionManager.missionList[missionManager.activeMissionList[0]];
        Mission activeMission2 = missionManager.missionList[missionManager.activeMissionList[1]];
        Mission activeMission3 = missionManager.missionList[missionManager.activeMissionList[2]];

        // Progress keys belong to the slot, not to a mission, so they apply to whichever mission
        // index the slot holds.
        activeMission1.currentCount = SaveHelper.LoadInt(SaveConstants.activeMission1CurrentCount, 0);
        activeMission2.currentCount = SaveHelper.LoadInt(SaveConstants.activeMission2CurrentCount, 0);
        activeMission3.currentCount = SaveHelper.LoadInt(SaveConstants.activeMission3CurrentCount, 0);

        activeMission1.isCompleted = SaveHelper.LoadBool(SaveConstants.activeMission1IsCompleted, false);
        activeMission2.isCompleted = SaveHelper.LoadBool(SaveConstants.activeMission2IsCompleted, false);
        activeMission3.isCompleted = SaveHelper.LoadBool(SaveConstants.activeMission3IsCompleted, false);

        // A fresh save starts the daily mission on day 1 and active.
        missionManager.dailyMission.currentDay = SaveHelper.LoadInt(SaveConstants.daily_currentDay, 1);
        missionManager.dailyMission.isActive = SaveHelper.LoadBool(SaveConstants.daily_isActive, true);

        // Builds the default next-mission time: midnight today in local time plus three hours. At
        // 14:25, for example, subtracting TimeOfDay gives 00:00 and AddHours(3) gives 03:00 that
        // same day, which is already in the past.
        System.DateTime constructedTime = System.DateTime.Now;
        constructedTime = constructedTime.Subtract(constructedTime.TimeOfDay).AddHours(3);

        // The DateTime is stored as the decimal string of ToBinary, which also encodes its Kind.
        // The default string is computed on every call, even when a value is stored.
        string tempDateTime = SaveHelper.LoadString(SaveConstants.daily_timeForNextMission, constructedTime.ToBinary().ToString());
        // Convert.ToInt64 parses the string back to the long, and FromBinary rebuilds the
        // DateTime; for a Local value, FromBinary adjusts to the current time zone.
        missionManager.dailyMission.timeForNextMission = System.DateTime.FromBinary(System.Convert.ToInt64(tempDateTime));
    }

    /// <summary>
    /// Mirrors LoadActiveMissions key for key. The slot mission lookups come first so their counts
    /// and flags can be written alongside the indices.
    /// </summary>
    public static void SaveActiveMissions()
    {
        // Requires a "Main Manager" object with a MissionManager, like LoadActiveMissions.
        MissionManager missionManager = GameObject.Find("Main Manager").GetComponent<MissionManager>();

        Mission activeMission1 = missionManager.missionList[missionManager.activeMissionList[0]];
        Mission activeMission2 = missionManager.missionList[missionManager.activeMissionList[1]];
        Mission activeMission3 = missionManager.missionList[missionManager.activeMissionList[2]];

        SaveHelper.SaveInt(SaveConstants.activeMission1Index, missionManager.activeMissionList[0]);
        SaveHelper.SaveInt(SaveConstants.activeMission2Index, missionManager.activeMissionList[1]);
        SaveHelper.SaveInt(SaveConstants.activeMission3Index, missionManager.activeMissionList[2]);

        SaveHelper.SaveInt(SaveConstants.activeMission1CurrentCount, activeMission1.currentCount);
        SaveHelper.SaveInt(SaveConstants.activeMission2CurrentCount, activeMission2.currentCount);
        SaveHelper.SaveInt(SaveConstants.activeMission3CurrentCount, activeMission3.currentCount);

        SaveHelper.SaveBool(SaveConstants.activeMission1IsCompleted, activeMission1.isCompleted);
        SaveHelper.SaveBool(SaveConstants.activeMission2IsCompleted, activeMission2.isCompleted);
        SaveHelper.SaveBool(SaveConstants.activeMission3IsCompleted, activeMission3.isCompleted);

        SaveHelper.SaveInt(SaveConstants.daily_currentDay, missionManager.dailyMission.currentDay);
        SaveHelper.SaveBool(SaveConstants.daily_isActive, missionManager.dailyMission.isActive);

        // Uses the same ToBinary-as-string format that LoadActiveMissions parses; any other format
        // here would break that Convert.ToInt64 call.
        SaveHelper.SaveString(SaveConstants.daily_timeForNextMission, missionManager.dailyMission.timeForNextMission.ToBinary().ToString());
    }

    /// <summary>
    /// Fills Globals.playerStats from storage. Defaults give a new player a score multiplier of 10,
    /// level 1, and zero for every count, currency and upgrade.
    /// </summary>
    public static void LoadPlayerStats()
    {
        Globals.playerStats.scoreMultiplier = SaveHelper.LoadInt(SaveConstants.scoreMultiplier, 10);

        Globals.playerStats.totalCoins = SaveHelper.LoadInt(SaveConstants.totalCoins, 0);
        Globals.playerStats.totalGems = SaveHelper.LoadInt(SaveConstants.totalGems, 0);

        Globals.playerStats.experience = SaveHelper.LoadInt(SaveConstants.experience, 0);
        Globals.playerStats.level = SaveHelper.LoadInt(SaveConstants.level, 1);
        Globals.playerStats.rank = SaveHelper.LoadInt(SaveConstants.rank, 0);

        Globals.playerStats.localMaxScore = SaveHelper.LoadInt(SaveConstants.localMaxScore, 0);

        Globals.playerStats.lifetimeCoins = SaveHelper.LoadInt(SaveConstants.lifetimeCoins, 0);
        Globals.playerStats.lifetimeGems = SaveHelper.LoadInt(SaveConstants.lifetimeGems, 0);

        Globals.playerStats.lifetimeKilledBossCount = SaveHelper.LoadInt(SaveConstants.lifetimeKilledBossCount, 0);
        Globals.playerStats.lifetimePlayCount = SaveHelper.LoadInt(SaveConstants.lifetimePlayCount, 0);
        Globals.playerStats.lifetimePlayTime = SaveHelper.LoadInt(SaveConstants.lifetimePlayTime, 0);
        Globals.playerStats.lifetimeResurrected = SaveHelper.LoadInt(SaveConstants.lifetimeResurrected, 0);

        // Permanent purchase flags default to false until they are stored as true.
        Globals.playerStats.hasPermanentDoubleCoin = SaveHelper.LoadBool(SaveConstants.hasPermanentDoubleCoin, false);
        Globals.playerStats.hasPermanentRemoveAds = SaveHelper.LoadBool(SaveConstants.hasPermanentRemoveAds, false);

        Globals.playerStats.saveMeUpgradeCount = SaveHelper.LoadInt(SaveConstants.saveMeUpgradeCount, 0);
        Globals.playerStats.cheaperRepairUpgradeCount = SaveHelper.LoadInt(SaveConstants.cheaperRepairUpgradeCount, 0);
        Globals.playerStats.gemFinderUpgradeCount = SaveHelper.LoadInt(SaveConstants.gemFinderUpgradeCount, 0);
        Globals.playerStats.fuelUpgradeCount = SaveHelper.LoadInt(SaveConstants.fuelUpgradeCount, 0);
        Globals.playerStats.powerUpInvulnerableUpgradeCount = SaveHelper.LoadInt(SaveConstants.powerUpInvulnerableUpgradeCount, 0);
        Globals.playerStats.powerUpAutoPilotUpgradeCount = SaveHelper.LoadInt(SaveConstants.powerUpAutoPilotUpgradeCount, 0);
        Globals.playerStats.powerUpMagnetUpgradeCount = SaveHelper.LoadInt(SaveConstants.powerUpMagnetUpgradeCount, 0);
        Globals.playerStats.powerUpDoubleScoreUpgradeCount = SaveHelper.LoadInt(SaveConstants.powerUpDoubleScoreUpgradeCount, 0);
        Globals.playerStats.powerDownHalfScoreUpgradeCount = SaveHelper.LoadInt(SaveConstants.powerDownHalfScoreUpgradeCount, 0);
        Globals.playerStats.powerDownDrunkUpgradeCount = SaveHelper.LoadInt(SaveConstants.powerDownDrunkUpgradeCount, 0);
        Globals.playerStats.powerDownSkullUpgradeCount = SaveHelper.LoadInt(SaveConstants.powerDownSkullUpgradeCount, 0);
        Globals.playerStats.powerDownRepelUpgradeCount = SaveHelper.LoadInt(SaveConstants.powerDownRepelUpgradeCount, 0);

        Globals.playerStats.lifetimeWatchedVideoCount = SaveHelper.LoadInt(SaveConstants.lifetimeWatchedVideoCount, 0);
        // The daily video award starts out active on a fresh save.
        Globals.playerStats.isDailyVideoAwardActive = SaveHelper.LoadBool(SaveConstants.isDailyVideoAwardActive, true);

        // Uses the same default as the daily mission timer: 03:00 local time on the current day,
        // already past when loaded after that hour.
        System.DateTime constructedTime = System.DateTime.Now;
        constructedTime = constructedTime.Subtract(constructedTime.TimeOfDay).AddHours(3);

        string tempDateTime = SaveHelper.LoadString(SaveConstants.timeForNextDailyVideoAward, constructedTime.ToBinary().ToString());
        // Parsed with the same ToBinary/FromBinary round trip as the daily mission time.
        Globals.playerStats.timeForNextDailyVideoAward = System.DateTime.FromBinary(System.Convert.ToInt64(tempDateTime));
    }

    /// <summary>
    /// Writes every field LoadPlayerStats reads, under the same keys. A field added to one method
    /// needs the matching line in the other, or it will not survive a restart.
    /// </summary>
    public static void SavePlayerStats()
    {
        SaveHelper.SaveInt(SaveConstants.scoreMultiplier, Globals.playerStats.scoreMultiplier);

        SaveHelper.SaveInt(SaveConstants.totalCoins, Globals.playerStats.totalCoins);
        SaveHelper.SaveInt(SaveConstants.totalGems, Globals.playerStats.totalGems);

        SaveHelper.SaveInt(SaveConstants.experience, Globals.playerStats.experience);
        SaveHelper.SaveInt(SaveConstants.level, Globals.playerStats.level);
        SaveHelper.SaveInt(SaveConstants.rank, Globals.playerStats.rank);

        SaveHelper.SaveInt(SaveConstants.localMaxScore, Globals.playerStats.localMaxScore);

        SaveHelper.SaveInt(SaveConstants.lifetimeCoins, Globals.playerStats.lifetimeCoins);
        SaveHelper.SaveInt(SaveConstants.lifetimeGems, Globals.playerStats.lifetimeGems);

        SaveHelper.SaveInt(SaveConstants.lifetimeKilledBossCount, Globals.playerStats.lifetimeKilledBossCount);
        SaveHelper.SaveInt(SaveConstants.lifetimePlayCount, Globals.playerStats.lifetimePlayCount);
        SaveHelper.SaveInt(SaveConstants.lifetimePlayTime, Globals.playerStats.lifetimePlayTime);
        SaveHelper.SaveInt(SaveConstants.lifetimeResurrected, Globals.playerStats.lifetimeResurrected);

        SaveHelper.SaveBool(SaveConstants.hasPermanentDoubleCoin, Globals.playerStats.hasPermanentDoubleCoin);
        SaveHelper.SaveBool(SaveConstants.hasPermanentRemoveAds, Globals.playerStats.hasPermanentRemoveAds);

        SaveHelper.SaveInt(SaveConstants.saveMeUpgradeCount, Globals.playerStats.saveMeUpgradeCount);
        SaveHelper.SaveInt(SaveConstants.cheaperRepairUpgradeCount, Globals.playerStats.cheaperRepairUpgradeCount);
        SaveHelper.SaveInt(SaveConstants.gemFinderUpgradeCount, Globals.playerStats.gemFinderUpgradeCount);
        SaveHelper.SaveInt(SaveConstants.fuelUpgradeCount, Globals.playerStats.fuelUpgradeCount);
        SaveHelper.SaveInt(SaveConstants.powerUpInvulnerableUpgradeCount, Globals.playerStats.powerUpInvulnerableUpgradeCount);
        SaveHelper.SaveInt(SaveConstants.powerUpAutoPilotUpgradeCount, Globals.playerStats.powerUpAutoPilotUpgradeCount);
        SaveHelper.SaveInt(SaveConstants.powerUpMagnetUpgradeCount, Globals.playerStats.powerUpMagnetUpgradeCount);
        SaveHelper.SaveInt(SaveConstants.powerUpDoubleScoreUpgradeCount, Globals.playerStats.powerUpDoubleScoreUpgradeCount);
        SaveHelper.SaveInt(SaveConstants.powerDownHalfScoreUpgradeCount, Globals.playerStats.powerDownHalfScoreUpgradeCount);
        SaveHelper.SaveInt(SaveConstants.powerDownDrunkUpgradeCount, Globals.playerStats.powerDownDrunkUpgradeCount);
        SaveHelper.SaveInt(SaveConstants.powerDownSkullUpgradeCount, Globals.playerStats.powerDownSkullUpgradeCount);
        SaveHelper.SaveInt(SaveConstants.powerDownRepelUpgradeCount, Globals.playerStats.powerDownRepelUpgradeCount);

        SaveHelper.SaveInt(SaveConstants.lifetimeWatchedVideoCount, Globals.playerStats.lifetimeWatchedVideoCount);
        SaveHelper.SaveBool(SaveConstants.isDailyVideoAwardActive, Globals.playerStats.isDailyVideoAwardActive);

        // Stored as ToBinary text so LoadPlayerStats can parse it back with Convert.ToInt64.
        SaveHelper.SaveString(SaveConstants.timeForNextDailyVideoAward, Globals.playerStats.timeForNextDailyVideoAward.ToBinary().ToString());
    }

    /// <summary>
    /// Restores social, rating and ad bookkeeping into Globals.playerActions. The play-count fields
    /// default to 0.
    /// </summary>
    public static void LoadPlayerActions()
    {
        Globals.playerActions.everShownInitialControls = SaveHelper.LoadBool(SaveConstants.everShownInitialControls, false);

        Globals.playerActions.everConnectedToFacebook = SaveHelper.LoadBool(SaveConstants.everConnectedToFacebook, false);
        // Defaults to false, so a new player sees the Facebook popup until "don't show" is ticked.
        Globals.playerActions.facebookPopupDontShowClicked = SaveHelper.LoadBool(SaveConstants.facebookPopupDontShowClicked, false);
        Globals.playerActions.lastPlayCountWhenFacebookPopup = SaveHelper.LoadInt(SaveConstants.lastPlayCountWhenFacebookPopup, 0);

        Globals.playerActions.everLikedFacebook = SaveHelper.LoadBool(SaveConstants.everLikedFacebook, false);

        Globals.playerActions.everFollowedTwitter = SaveHelper.LoadBool(SaveConstants.everFollowedTwitter, false);

        Globals.playerActions.everShownGooglePlayPopup = SaveHelper.LoadBool(SaveConstants.everShownGooglePlayPopup, false);

        Globals.playerActions.everRatedUs = SaveHelper.LoadBool(SaveConstants.everRatedUs, false);
        Globals.playerActions.rateUsPopupDontShowClicked = SaveHelper.LoadBool(SaveConstants.rateUsPopupDontShowClicked, false);
        Globals.playerActions.lastPlayCountWhenRateUsPopup = SaveHelper.LoadInt(SaveConstants.lastPlayCountWhenRateUsPopup, 0);

        // The only flag in this method that defaults to true.
        Globals.playerActions.tryToConnectGPGSAtStart = SaveHelper.LoadBool(SaveConstants.tryToConnectGPGSAtStart, true);
        Globals.playerActions.gamesPlayedAfterLastAd = SaveHelper.LoadInt(SaveConstants.gamesPlayedAfterLastAd, 0);
        Globals.playerActions.lastPlayCountWhenMoreAppsClicked = SaveHelper.LoadInt(SaveConstants.lastPlayCountWhenMoreAppsClicked, 0);
    }

    /// <summary>
    /// Uses the same keys as LoadPlayerActions, with one write per field.
    /// </summary>
    public static void SavePlayerActions()
    {
        SaveHelper.SaveBool(SaveConstants.everShownInitialControls, Globals.playerActions.everShownInitialControls);

        SaveHelper.SaveBool(SaveConstants.everConnectedToFacebook, Globals.playerActions.everConnectedToFacebook);
        SaveHelper.SaveBool(SaveConstants.facebookPopupDontShowClicked, Globals.playerActions.facebookPopupDontShowClicked);
        SaveHelper.SaveInt(SaveConstants.lastPlayCountWhenFacebookPopup, Globals.playerActions.lastPlayCountWhenFacebookPopup);

        SaveHelper.SaveBool(SaveConstants.everLikedFacebook, Globals.playerActions.everLikedFacebook);

        SaveHelper.SaveBool(SaveConstants.everFollowedTwitter, Globals.playerActions.everFollowedTwitter);

        SaveHelper.SaveBool(SaveConstants.everShownGooglePlayPopup, Globals.playerActions.everShownGooglePlayPopup);

        SaveHelper.SaveBool(SaveConstants.everRatedUs, Globals.playerActions.everRatedUs);
        SaveHelper.SaveBool(SaveConstants.rateUsPopupDontShowClicked, Globals.playerActions.rateUsPopupDontShowClicked);
        SaveHelper.SaveInt(SaveConstants.lastPlayCountWhenRateUsPopup, Globals.playerActions.lastPlayCountWhenRateUsPopup);

        SaveHelper.SaveBool(SaveConstants.tryToConnectGPGSAtStart, Globals.playerActions.tryToConnectGPGSAtStart);
        SaveHelper.SaveInt(SaveConstants.gamesPlayedAfterLastAd, Globals.playerActions.gamesPlayedAfterLastAd);
        SaveHelper.SaveInt(SaveConstants.lastPlayCountWhenMoreAppsClicked, Globals.playerActions.lastPlayCountWhenMoreAppsClicked);
    }

    /// <summary>
    /// Loads per-plane stats for every entry in the AirplaneManager list; an empty list loads
    /// nothing.
    /// </summary>
    public static void LoadPlaneStats()
    {
        // The list comes from the AirplaneManager on "Main Manager", so that object must exist in
        // the scene.
        var airplanePrefs = GameObject.Find("Main Manager").GetComponent<AirplaneManager>().airplanePrefs;

        // init from prefs
        for (int planeIndex = 0; planeIndex < airplanePrefs.Count; planeIndex++)
        {
            // Keys are the constant prefix plus the list position, so the third plane uses
            // planeIsLocked followed by "2". The current in-memory value is the default, so a
            // plane that was never saved keeps its configured stats. Reordering airplanePrefs
            // would make planes read each other's saved values.
            airplanePrefs[planeIndex].isLocked = SaveHelper.LoadBool(SaveConstants.planeIsLocked + planeIndex.ToString(), airplanePrefs[planeIndex].isLocked);
            airplanePrefs[planeIndex].startHitPoint = SaveHelper.LoadInt(SaveConstants.planeStartHitPoint + planeIndex.ToString(), airplanePrefs[planeIndex].startHitPoint);
            airplanePrefs[planeIndex].startArmor = SaveHelper.LoadInt(SaveConstants.planeStartArmor + planeIndex.ToString(), airplanePrefs[planeIndex].startArmor);
            airplanePrefs[planeIndex].currentArmor = SaveHelper.LoadInt(SaveConstants.planeCurrentArmor + planeIndex.ToString(), airplanePrefs[planeIndex].currentArmor);
            airplanePrefs[planeIndex].startFuel = SaveHelper.LoadInt(SaveConstants.planeStartFuel + planeIndex.ToString(), airplanePrefs[planeIndex].startFuel);
            airplanePrefs[planeIndex].startManeuver = SaveHelper.LoadInt(SaveConstants.planeStartManeuver + planeIndex.ToString(), airplanePrefs[planeIndex].startManeuver);
            airplanePrefs[planeIndex].startDamage = SaveHelper.LoadInt(SaveConstants.planeStartDamage + planeIndex.ToString(), airplanePrefs[planeIndex].startDamage);
        }
    }

    /// <summary>
    /// Saves one plane only, unlike LoadPlaneStats, which loads all of them. planeIndex must be a
    /// valid position in airplanePrefs, and the method uses the same prefix-plus-index keys.
    /// </summary>
    public static void SavePlaneStats(int planeIndex)
    {
        var airplanePrefs = GameObject.Find("Main Manager").GetComponent<AirplaneManager>().airplanePrefs;

        SaveHelper.SaveBool(SaveConstants.planeIsLocked + planeIndex.ToString(), airplanePrefs[planeIndex].isLocked);
        SaveHelper.SaveInt(SaveConstants.planeStartHitPoint + planeIndex.ToString(), airplanePrefs[planeIndex].startHitPoint);
        SaveHelper.SaveInt(SaveConstants.planeStartArmor + planeIndex.ToString(), airplanePrefs[planeIndex].startArmor);
        SaveHelper.SaveInt(SaveConstants.planeCurrentArmor + planeIndex.ToString(), airplanePrefs[planeIndex].currentArmor);
        SaveHelper.SaveInt(SaveConstants.planeStartFuel + planeIndex.ToString(), airplanePrefs[planeIndex].startFuel);
        SaveHelper.SaveInt(SaveConstants.planeStartManeuver + planeIndex.ToString(), airplanePrefs[planeIndex].startManeuver);
        SaveHelper.SaveInt(SaveConstants.planeStartDamage + planeIndex.ToString(), airplanePrefs[planeIndex].startDamage);
    }

    /// <summary>
    /// Defaults to plane 0 on a fresh save. The index is not checked against the plane list here.
    /// </summary>
    public static void LoadSelectedPlaneIndex()
    {
        Globals.selectedPlane.index = SaveHelper.LoadInt(SaveConstants.lastSelectedPlaneIndex, 0);
    }

    public static void SaveSelectedPlaneIndex()
    {
        SaveHelper.SaveInt(SaveConstants.lastSelectedPlaneIndex, Globals.selectedPlane.index);
    }

    /// <summary>
    /// -1 is the default passed to SetLastHintIndex when no hint index is stored.
    /// </summary>
    public static void LoadLastHintIndex()
    {
        int lastHintIndex = SaveHelper.LoadInt(SaveConstants.lastHintIndex, -1);

        Globals.hintManager.SetLastHintIndex(lastHintIndex);
    }

    /// <summary>
    /// Stores the hint manager's current index, which LoadLastHintIndex later hands back as the
    /// last index.
    /// </summary>
    public static void SaveLastHintIndex()
    {
        SaveHelper.SaveInt(SaveConstants.lastHintIndex, Globals.hintManager.GetCurrentHintIndex());
    }

    /// <summary>
    /// Every tutorial flag defaults to false, so a fresh save marks each tutorial as not yet shown.
    /// </summary>
    public static void LoadTutorialManager()
    {
        Globals.tutorialManager.shownPutFingerTutorial = SaveHelper.LoadBool(SaveConstants.shownPutFingerTutorial, false);

        Globals.tutorialManager.shownMoveHorizontalTutorial = SaveHelper.LoadBool(SaveConstants.shownMoveHorizontalTutorial, false);
        Globals.tutorialManager.shownMoveVerticalTutorial = SaveHelper.LoadBool(SaveConstants.shownMoveVerticalTutorial, false);

        Globals.tutorialManager.shownTurnLeftTutorial = SaveHelper.LoadBool(SaveConstants.shownTurnLeftTutorial, false);
        Globals.tutorialManager.shownTurnRightTutorial = SaveHelper.LoadBool(SaveConstants.shownTurnRightTutorial, false);

        Globals.tutorialManager.shownLowFuelTutorial = SaveHelper.LoadBool(SaveConstants.shownLowFuelTutorial, false);
        Globals.tutorialManager.shownFuelAheadTutorial = SaveHelper.LoadBool(SaveConstants.shownFuelAheadTutorial, false);

        Globals.tutorialManager.shownLowHitPointTutorial = SaveHelper.LoadBool(SaveConstants.shownLowHitPointTutorial, false);
        Globals.tutorialManager.shownLowArmorTutorial = SaveHelper.LoadBool(SaveConstants.shownLowArmorTutorial, false);

        Globals.tutorialManager.shownBossTutorial = SaveHelper.LoadBool(SaveConstants.shownBossTutorial, false);
        Globals.tutorialManager.shownBossTutorial2 = SaveHelper.LoadBool(SaveConstants.shownBossTutorial2, false);

        Globals.tutorialManager.shownPowerUpTutorial = SaveHelper.LoadBool(SaveConstants.shownPowerUpTutorial, false);
        Globals.tutorialManager.shownPowerDownTutorial = SaveHelper.LoadBool(SaveConstants.shownPowerDownTutorial, false);
    }

    /// <summary>
    /// Writes each flag LoadTutorialManager reads, under the same keys.
    /// </summary>
    public static void SaveTutorialManager()
    {
        SaveHelper.SaveBool(SaveConstants.shownPutFingerTutorial, Globals.tutorialManager.shownPutFingerTutorial);

        SaveHelper.SaveBool(SaveConstants.shownMoveHorizontalTutorial, Globals.tutorialManager.shownMoveHorizontalTutorial);
        SaveHelper.SaveBool(SaveConstants.shownMoveVerticalTutorial, Globals.tutorialManager.shownMoveVerticalTutorial);

        SaveHelper.SaveBool(SaveConstants.shownTurnLeftTutorial, Globals.tutorialManager.shownTurnLeftTutorial);
        SaveHelper.SaveBool(SaveConstants.shownTurnRightTutorial, Globals.tutorialManager.shownTurnRightTutorial);

        SaveHelper.SaveBool(SaveConstants.shownLowFuelTutorial, Globals.tutorialManager.shownLowFuelTutorial);
        SaveHelper.SaveBool(SaveConstants.shownFuelAheadTutorial, Globals.tutorialManager.shownFuelAheadTutorial);

        SaveHelper.SaveBool(SaveConstants.shownLowHitPointTutorial, Globals.tutorialManager.shownLowHitPointTutorial);
        SaveHelper.SaveBool(SaveConstants.shownLowArmorTutorial, Globals.tutorialManager.shownLowArmorTutorial);

        SaveHelper.SaveBool(SaveConstants.shownBossTutorial, Globals.tutorialManager.shownBossTutorial);
        SaveHelper.SaveBool(SaveConstants.shownBossTutorial2, Globals.tutorialManager.shownBossTutorial2);

        SaveHelper.SaveBool(SaveConstants.shownPowerUpTutorial, Globals.tutorialManager.shownPowerUpTutorial);
        SaveHelper.SaveBool(SaveConstants.shownPowerDownTutorial, Globals.tutorialManager.shownPowerDownTutorial);
    }
}
