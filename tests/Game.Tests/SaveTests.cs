/*
 * Tests SaveHelper's typed save and load and SaveManager's persistence across a new run.
 * World.Fresh gives each test its own empty PlayerPrefs file, and World.Restart rebuilds memory on
 * that same file, so a value passes only if it was flushed to the file. The checks cover round
 * trips, locale changes, tampered and mistyped entries, language choice on first and later runs,
 * and every saved category the start-up loads.
 */
using System;
using System.Globalization;
using UnityEngine;
using Xunit;

public class SaveTests
{
	[Fact]
	public void EachKindOfValueRoundTripsThroughSaveHelper()
	{
		World.Fresh();
		DateTime time = new DateTime(2026, 12, 18, 3, 0, 0, DateTimeKind.Local);

		SaveHelper.SaveString("s", "Turkish");
		SaveHelper.SaveInt("i", -42);
		SaveHelper.SaveFloat("f", 0.25f);
		SaveHelper.SaveBool("b", true);
		SaveHelper.SaveString("d", time.ToBinary().ToString());

		Assert.Equal("Turkish", SaveHelper.LoadString("s", ""));
		Assert.Equal(-42, SaveHelper.LoadInt("i", 0));
		Assert.Equal(0.25f, SaveHelper.LoadFloat("f", 0f));
		Assert.True(SaveHelper.LoadBool("b", false));
		Assert.Equal(time, DateTime.FromBinary(Convert.ToInt64(SaveHelper.LoadString("d", "0"))));
		// The stored names are not the plain key.
		Assert.False(PlayerPrefs.HasKey("i"));

		// A float saved where the decimal mark is a comma loads the same after the locale changes.
		CultureInfo culture = CultureInfo.CurrentCulture, comma = (CultureInfo)CultureInfo.InvariantCulture.Clone();
		// A culture with a comma decimal mark and a dot group mark, so 0.25 printed with the
		// current culture would read "0,25".
		comma.NumberFormat.NumberDecimalSeparator = ",";
		comma.NumberFormat.NumberGroupSeparator = ".";
		CultureInfo.CurrentCulture = comma;
		SaveHelper.SaveFloat("f", 0.25f);
		// The load runs under the invariant culture, a different locale from the save. It can only
		// return 0.25 if the stored form does not depend on the culture that was active when
		// saving.
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		Assert.Equal(0.25f, SaveHelper.LoadFloat("f", 0f));
		// The process-wide culture goes back to what it was, so later tests are not affected.
		CultureInfo.CurrentCulture = culture;
	}

	[Fact]
	public void TamperedMissingOrMistypedValuesLoadAsTheDefault()
	{
		World.Fresh();
		SaveHelper.SaveInt("coins", 100);
		// The key is overwritten straight through PlayerPrefs with a valid encrypted value.
		// Because the load still gives the default, SaveHelper must check more than that one
		// encrypted entry.
		PlayerPrefs.SetString(StringEncryptor.EncryptStrControl("coins"), StringEncryptor.EncryptStrControl("999999"));
		Assert.Equal(7, SaveHelper.LoadInt("coins", 7));

		SaveHelper.SaveInt("gems", 5);
		// Deleting only the value entry is enough to make the load fall back to the default.
		PlayerPrefs.DeleteKey(StringEncryptor.EncryptStrControl("gems"));
		Assert.Equal(7, SaveHelper.LoadInt("gems", 7));

		SaveHelper.SaveString("level", "high");
		// "high" cannot be parsed as a number or a bool, so both typed loads return the default
		// passed in.
		Assert.Equal(7, SaveHelper.LoadInt("level", 7));
		Assert.False(SaveHelper.LoadBool("level", false));
	}

	[Fact]
	public void SaveAllGameDataFlushesForTheNextRunAndResetDeletesAll()
	{
		World.Boot();
		Globals.playerStats.totalCoins = 1234;
		SaveManager.SavePlayerStats();
		World.Restart();
		// SavePlayerStats alone has not reached the file, so the new run starts with the stat at
		// zero.
		Assert.Equal(0, Globals.playerStats.totalCoins);

		Globals.playerStats.totalCoins = 1234;
		SaveManager.SavePlayerStats();
		// SaveAllGameData is the step that flushes to the file, so 1234 survives the restart
		// below.
		SaveManager.SaveAllGameData();
		World.Restart();
		Assert.Equal(1234, Globals.playerStats.totalCoins);

		SaveManager.ResetGameData();
		Assert.False(SaveHelper.HasKey(SaveConstants.totalCoins));
	}

	[Fact]
	public void FirstRunTakesTheDeviceLanguageAndASavedLanguageWins()
	{
		World.Fresh();
		// On first boot there is no saved language, so the device language, Turkish, picks the
		// language and "TAMAM" becomes the OK text.
		Application.systemLanguage = SystemLanguage.Turkish;
		Scenes.Boot();
		Assert.Equal("Turkish", Localization.instance.currentLanguage);
		Assert.Equal("TAMAM", LanguageHelper.GetMessageBoxOKText());

		Application.systemLanguage = SystemLanguage.German;
		// Once a language is saved, changing the device language does not change what LoadLanguage
		// restores.
		SaveManager.LoadLanguage();
		Assert.Equal("Turkish", Localization.instance.currentLanguage);

		World.Fresh();
		Application.systemLanguage = SystemLanguage.German;
		Scenes.Boot();
		// German gives English here, so the device language is used only when the game supports
		// it.
		Assert.Equal("English", Localization.instance.currentLanguage);
		Assert.Equal("OK", LanguageHelper.GetMessageBoxOKText());
	}

	[Fact]
	public void SettingsLanguageButtonSwapsAndCloseSavesIt()
	{
		World.Menu();
		World.Send("OnMainSettingsClicked");
		// The English button switches to Turkish and the Turkish button is shown in its place, so
		// the buttons toggle rather than select.
		World.Send("OnSettingsEnglishClicked");
		Assert.Equal("Turkish", Localization.instance.currentLanguage);
		Assert.True(GameObject.Find("btnSettingsTurkish").activeSelf);
		World.Send("OnSettingsCloseClicked");

		// The restart shows that closing settings saved the language, and that distance text is
		// then built in Turkish.
		World.Restart();
		Assert.Equal("Turkish", Localization.instance.currentLanguage);
		Assert.Equal("12 km uçtun!", LanguageHelper.GetDistanceText(12f));
	}

	[Fact]
	public void TheStartLoadsEverySavedCategoryAndPreparesPoolsAndAds()
	{
		World.Boot();
		GameObject mainManager = GameObject.Find("Main Manager");
		MissionManager missions = mainManager.GetComponent<MissionManager>();
		AirplanePrefs firstPlane = mainManager.GetComponent<AirplaneManager>().airplanePrefs[1];

		Globals.playerStats.totalGems = 12;
		Globals.playerActions.everRatedUs = true;
		firstPlane.isLocked = false;
		firstPlane.startFuel += 10;
		Globals.selectedPlane.index = 1;
		missions.activeMissionList[0] = 4;
		missions.missionList[4].currentCount = 300;
		missions.dailyMission.currentDay = 3;
		Globals.hintManager.SetLastHintIndex(5);
		Globals.tutorialManager.shownLowFuelTutorial = true;
		SaveManager.SavePlayerStats();
		SaveManager.SavePlayerActions();
		SaveManager.SavePlaneStats(1);
		SaveManager.SaveSelectedPlaneIndex();
		SaveManager.SaveActiveMissions();
		SaveManager.SaveLastHintIndex();
		SaveManager.SaveTutorialManager();
		SaveManager.SaveAllGameData();
		// The fuel after the +10 change is kept, because only that value should come back after
		// the restart.
		int savedFuel = firstPlane.startFuel;

		World.Restart();
		// The restart creates new objects, so each reference has to be looked up again.
		mainManager = GameObject.Find("Main Manager");
		missions = mainManager.GetComponent<MissionManager>();
		firstPlane = mainManager.GetComponent<AirplaneManager>().airplanePrefs[1];
		Assert.Equal(12, Globals.playerStats.totalGems);
		Assert.True(Globals.playerActions.everRatedUs);
		Assert.False(firstPlane.isLocked);
		Assert.Equal(savedFuel, firstPlane.startFuel);
		Assert.Equal(1, Globals.selectedPlane.index);
		Assert.Equal(4, missions.activeMissionList[0]);
		Assert.Equal(300, missions.missionList[4].currentCount);
		Assert.Equal(3, missions.dailyMission.currentDay);
		Assert.Equal(5, Globals.hintManager.GetCurrentHintIndex());
		Assert.True(Globals.tutorialManager.shownLowFuelTutorial);

		ItemPoolManager items = mainManager.GetComponent<ItemPoolManager>();
		// Start-up also fills the object pools, with every coin inactive until it is used, and
		// caches an interstitial ad.
		Assert.Equal(191, items.coinPool.Count);
		Assert.All(items.coinPool, coin => Assert.False(coin.activeSelf));
		Assert.Equal(3, mainManager.GetComponent<TerrainPoolManager>().goStraightTerrains.Count);
		Assert.True(TPChartboostManager.HasCachedInterstitial());
	}
}
