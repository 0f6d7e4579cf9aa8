/*
 * Boots the menu scene through World.Menu and drives it with menu messages, the Escape key, and
 * store and ad hooks. It reads labels, button states and the static flags on MenuGlobals,
 * TPIAPManager and the ad managers. Key presses Escape and waits 90 frames, the time these tests
 * allow a panel to close. Settings and purchases are checked across World.Restart. The ad-pacing
 * tests call PopupAddManager directly, with AfterAGame setting both game counters to 1.
 */
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class MenuTests
{
	[Fact]
	public void MainMenuOpensWithTheCarouselPanelsMoreGamesAndBanner()
	{
		World.Menu();

		// The carousel copies sit 10 apart on x, one for each prefab.
		for (int i = 0; i < Scenes.planePrefabs.Count; i++)
			Assert.Equal(i * 10f, Plane(i).transform.position.x);
		// The selected first plane is drawn opaque with its trail on; the other planes use an
		// alpha shader with their trails off.
		Assert.Equal("Mobile/VertexLit", Plane(0).renderer.sharedMaterial.shader.name);
		Assert.True(Plane(0).transform.FindChild("Trail1").gameObject.activeSelf);
		Assert.Equal("Custom/CustomVertexlitAlpha", Plane(1).renderer.sharedMaterial.shader.name);
		Assert.False(Plane(1).transform.FindChild("Trail1").gameObject.activeSelf);
		// The fading changes the carousel copies' own materials, not the prefab's that the flight uses.
		Assert.Null(Scenes.planePrefabs[1].renderer.sharedMaterial.shader);
		Assert.Equal(Vector3.zero, Obj("panelMainBottom").transform.localPosition);
		Assert.True(Button("btnMainMoreGames").isEnabled);
		Assert.True(TPAdmobManager.bannerVisible);
	}

	[Fact]
	public void SettingsChangesAreSavedForTheNextRun()
	{
		World.Menu();
		World.Send("OnMainSettingsClicked");
		World.Send("OnSettingsControlsClicked");
		Assert.True(Obj("panelControls").activeSelf);
		World.Send("OnControlsCloseClicked");
		World.Send("OnMainSettingsClicked");
		World.Send("OnMainInfoClicked");
		Assert.True(Obj("panelInfo").activeSelf);
		World.Send("OnInfoVisitWebClicked");
		World.Send("OnInfoVisitFacebookClicked");
		World.Send("OnInfoVisitTwitterClicked");
		// Each of the three info links opens a different URL.
		Assert.Equal(3, Application.openedURLs.Distinct().Count());
		World.Send("OnInfoCloseClicked");
		World.Send("OnMainSettingsClicked");
		// The "On" button shows that music is on, so clicking it mutes the music and hides its
		// slider; the "Off" button unmutes it. The sound buttons follow the same pattern, which is
		// how sound effects end up muted.
		World.Send("OnSettingsMusicOnClicked");
		Assert.True(Audio().MusicMute);
		Assert.False(Obj("sldSettingsMusic").activeSelf);
		World.Send("OnSettingsMusicOffClicked");
		World.Send("OnSettingsSoundOnClicked");
		// A slider value takes effect only once its change message is sent.
		Obj("sldSettingsMusic").GetComponent<UISlider>().value = 0.4f;
		World.Send("OnSettingsMusicSliderChange");
		Obj("sldSettingsSound").GetComponent<UISlider>().value = 0.6f;
		World.Send("OnSettingsSoundSliderChange");
		Assert.Equal(0.4f, Audio().MusicVolume);

		// A value change that no click preceded is not the player's choice.
		Obj("cbSettingsGraphics").GetComponent<UIPopupList>().value = "High";
		World.Send("OnSettingsGraphicsValueChanged");
		Assert.Equal(GraphicsQuality.Medium, Globals.graphicsQuality);
		// Each click-then-change sets the quality enum, sets the engine quality level to the
		// enum's number, and shows the matching image. The loop ends on Low.
		foreach (string quality in new[] { "High", "Medium", "Low" })
		{
			World.Send("OnSettingsGraphicsClicked");
			Obj("cbSettingsGraphics").GetComponent<UIPopupList>().value = quality;
			World.Send("OnSettingsGraphicsValueChanged");
			Assert.Equal(quality, Globals.graphicsQuality.ToString());
			Assert.Equal((int)Globals.graphicsQuality, QualitySettings.GetQualityLevel());
			Assert.True(Obj("imgSettingsGraphics" + quality).activeSelf);
		}
		// The button for the unchecked box switches immersive mode on.
		World.Send("OnSettingsImmersiveModeUncheckedClicked");
		Assert.True(ImmersiveMode.isImmersive);

		World.Send("OnSettingsCloseClicked");
		Assert.False(MenuGlobals.isPanelSettingsActive);

		// After the restart the menu is loaded and given 120 frames. Music unmuted, sound muted,
		// both volumes, Low quality and immersive mode must all come back.
		World.Restart();
		Scenes.Menu();
		Player.Frames(120);
		Assert.False(Audio().MusicMute);
		Assert.True(Audio().SfxMute);
		Assert.Equal(0.4f, Obj("sldSettingsMusic").GetComponent<UISlider>().value);
		Assert.Equal(0.6f, Audio().SfxVolume);
		Assert.True(Obj("btnSettingsSoundOff").activeSelf);
		Assert.Equal("Low", Obj("cbSettingsGraphics").GetComponent<UIPopupList>().value);
		Assert.True(ImmersiveMode.isImmersive);
		Assert.True(Obj("btnSettingsImmersiveChecked").activeSelf);
	}

	[Fact]
	public void BackKeyClosesTheTopmostPanelThenOffersTheQuitBoxWhichQuits()
	{
		World.Menu();
		// The first run's sign-in popup is on top of the main menu.
		Key();
		Assert.False(MenuGlobals.isPanelFacebookPopupActive);
		Assert.False(Obj("panelMessageBox").activeSelf);
		World.Send("OnMainSettingsClicked");
		// With settings open, the key closes only the settings panel and stays on the main menu.
		Key();
		Assert.False(MenuGlobals.isPanelSettingsActive);
		Assert.Equal(MenuState.MainMenu, MenuGlobals.menuState);

		// On the bare main menu the key opens the quit box. The next press closes it, and the one
		// after opens it again for OK to quit.
		Key();
		Assert.Equal(LanguageHelper.GetQuitMessageText(), Label("lblMessageBoxText").text);
		Key();
		Assert.False(Obj("panelMessageBox").activeSelf);
		Key();
		World.Send("OnMessageBoxOKClicked");
		Assert.True(Application.isQuitting);
		// The quit box had the ad flag: the ad cached at boot is shown on the way out.
		Assert.Equal(1, TPChartboostManager.interstitialsShown);
	}

	[Fact]
	public void QuitBoxShowsNoAdWhenAdsAreRemoved()
	{
		World.Menu();
		Globals.playerStats.hasPermanentRemoveAds = true;
		Key(); // the sign-in popup
		Key();
		World.Send("OnMessageBoxOKClicked");
		Assert.True(Application.isQuitting);
		Assert.Equal(0, TPChartboostManager.interstitialsShown);
	}

	[Fact]
	public void StarterKitCampaignBlinksAndItsPanelWaitsForTheStore()
	{
		World.Menu();
		Assert.True(Obj("btnMainCampaign").activeSelf);
		Assert.Equal(LanguageHelper.GetStarterKitText(), Label("lblMainCampaignHeader").text);
		// While the campaign button is shown, More Games moves to x -150.
		Assert.Equal(-150f, Obj("btnMainMoreGames").transform.localPosition.x);
		// The daily offer blinks about once a second: three looks half a second apart see both states.
		string offer = "";
		// The loop's step runs 31 frames after each look, so the three looks span about one
		// second.
		for (int look = 0; look < 3; look++, Player.Frames(31))
			offer += Obj("panelMainCampaignDailyOffer").activeSelf ? "on " : "off ";
		Assert.Contains("on", offer);
		Assert.Contains("off", offer);

		World.Send("OnMainCampaignClicked");
		Assert.True(Obj("panelStarterKit").activeSelf);
		Assert.Equal("BUY ($4.99)", Label("lblStarterKitBuy").text);
		World.Send("OnStarterKitBuyClicked");
		// Buying sends the starter kit product request and opens a wait box with no OK button.
		Assert.Equal(TPIAPManager.starterkitStr, TPIAPManager.lastRequestedProduct);
		Assert.Equal(LanguageHelper.GetPleaseWaitText(), Label("lblMessageBoxText").text);
		Assert.False(Obj("btnMessageBoxOK").activeSelf);
		// The store answers unpaid: neither the back key nor OK closes the wait box.
		Key();
		World.Send("OnMessageBoxOKClicked");
		Assert.True(Obj("panelMessageBox").activeSelf);
		Assert.True(MenuGlobals.isPanelStarterKitActive);
	}

	[Fact]
	public void FromThirtyGamesTheCampaignShowsOnlyOnDiscountDays()
	{
		World.Menu();
		// After thirty lifetime games the campaign switches from the starter kit to a discount
		// shown on the 5th, 15th and 25th day of the month. On other days the button hides and
		// More Games shifts to x -70.
		Globals.playerStats.lifetimePlayCount = 30;
		Player.Frames(10);

		int day = DateTime.Now.Day;
		bool discountDay = day == 5 || day == 15 || day == 25;
		Assert.Equal(discountDay, Obj("btnMainCampaign").activeSelf);
		Assert.Equal(discountDay ? -150f : -70f, Obj("btnMainMoreGames").transform.localPosition.x);
		Assert.Equal(discountDay, Obj("lblMainCampaignHeader").activeSelf && Label("lblMainCampaignHeader").text == LanguageHelper.GetBonus25Text());
		// On a discount day the campaign also shows the bonus header and an 8-character timer, and
		// its click opens the store, never the starter kit.
		Assert.Equal(discountDay, Obj("lblMainCampaignTimer").activeSelf && Label("lblMainCampaignTimer").text.Length == 8);
		World.Send("OnMainCampaignClicked");
		Assert.Equal(discountDay, MenuGlobals.isPanelStoreActive);
		Assert.False(MenuGlobals.isPanelStarterKitActive);
	}

	[Fact]
	public void StarterKitPurchaseGrantsTheKitClosesThePanelAndIsSaved()
	{
		World.Menu();
		World.Send("OnMainCampaignClicked");
		World.Send("OnStarterKitBuyClicked");
		// The success event grants the kit; the 90 frames let its panel close and the box change
		// to the success text with an OK button.
		TPIAPManager.iapPurchaseNonconsumableSuccessEvent(TPIAPManager.starterkitStr);
		Player.Frames(90);

		Assert.Equal(LanguageHelper.GetUpgradePurchaseSuccessText(), Label("lblMessageBoxText").text);
		Assert.True(Obj("btnMessageBoxOK").activeSelf);
		Assert.False(MenuGlobals.isPanelStarterKitActive);
		// With OK shown, the key does close the box.
		Key();
		Assert.False(Obj("panelMessageBox").activeSelf);

		World.Restart();
		// After the restart the plane is unlocked, with 20000 coins, 20 gems and ads removed
		// permanently.
		Assert.False(StarterPlane().isLocked);
		Assert.Equal(20000, Globals.playerStats.totalCoins);
		Assert.Equal(20, Globals.playerStats.totalGems);
		Assert.True(Globals.playerStats.hasPermanentRemoveAds);
		// With ads removed the new run caches no ad.
		Assert.False(TPChartboostManager.HasCachedInterstitial());
	}

	[Fact]
	public void StarterKitRestoreUnlocksThePlaneAndRemovesAdsOnly()
	{
		World.Menu();
		// Restoring the kit gives back the plane and the ad removal but not the coins, which stay
		// at 0.
		TPIAPManager.iapPurchaseRestoreEvent(TPIAPManager.starterkitStr);
		Player.Frames(60);
		Assert.Equal(LanguageHelper.GetUpgradeRestoreSuccessText(), Label("lblMessageBoxText").text);
		Assert.True(Obj("btnMessageBoxOK").activeSelf);

		World.Restart();
		Assert.False(StarterPlane().isLocked);
		Assert.True(Globals.playerStats.hasPermanentRemoveAds);
		Assert.Equal(0, Globals.playerStats.totalCoins);
	}

	[Fact]
	public void SignInEnablesLeaderboardAndAchievementsSignOutDisablesThem()
	{
		World.Menu();
		// Signing out disables leaderboard and achievements and shows the sign-in button.
		World.Send("OnMainGPSignOutClicked");
		Assert.False(Button("btnMainLeaderboard").isEnabled);
		Assert.False(Button("btnMainAchievements").isEnabled);
		Assert.True(Obj("btnMainGPSignIn").activeSelf);

		// Sign-in is sent straight to the Menu Manager, and 61 frames pass before both buttons are
		// enabled again.
		GameObject.Find("Menu Manager").SendMessage("OnMainGPSignInClicked");
		Player.Frames(61);
		Assert.True(Button("btnMainLeaderboard").isEnabled);
		Assert.True(Button("btnMainAchievements").isEnabled);
		Assert.True(Obj("btnMainGPSignOut").activeSelf);

		// More Games shows the more-apps screen once; the next button opens a store link with the
		// market scheme.
		World.Send("OnMainMoreGamesClicked");
		Assert.Equal(1, TPChartboostManager.moreAppsShown);
		World.Send("OnMainQuadelorClicked");
		Assert.StartsWith("market://", Application.openedURLs.Last());
	}

	[Fact]
	public void MenuShowsAnAdOnlyOnceAGameWasPlayedThisRun()
	{
		// Games left unrewarded by an ad in the last run do not count at launch.
		World.Boot();
		Globals.playerActions.gamesPlayedAfterLastAd = 3;
		Scenes.Menu();
		// No game has been finished in this run, so four seconds of menu pass with no
		// interstitial.
		Player.Frames(240);
		Assert.Equal(0, TPChartboostManager.interstitialsShown);

		// Back from a game, as the game-over screen would count it.
		AfterAGame();
		Scenes.Menu();
		Player.Frames(180);
		// With a game played, the menu shows one interstitial within three seconds and clears the
		// counter.
		Assert.Equal(1, TPChartboostManager.interstitialsShown);
		Assert.Equal(0, Globals.playerActions.gamesPlayedAfterLastAd);
	}

	[Fact]
	public void NoAdIsCachedOrShownOnLowEndDevicesOrWithAdsRemoved()
	{
		World.Fresh();
		// Flagging a low-end device before the boot scene keeps both ad managers empty, even eight
		// seconds into the menu after a game.
		Globals.isCriticallyLowDevice = true;
		Scenes.Boot();
		AfterAGame();
		Scenes.Menu();
		Player.Frames(480);
		Assert.False(TPChartboostManager.HasCachedInterstitial());
		Assert.False(TPAdmobManager.HasCachedInsterstitial());

		World.Boot();
		// With ads removed, neither a regular nor an in-game ad shows, even five games after the
		// last ad.
		Globals.playerStats.hasPermanentRemoveAds = true;
		AfterAGame();
		Globals.playerActions.gamesPlayedAfterLastAd = 5;
		PopupAddManager.ShowPopupAd(PopupAddType.Regular);
		PopupAddManager.ShowPopupAd(PopupAddType.InGameAd);
		Assert.Equal(0, TPChartboostManager.interstitialsShown);
	}

	[Fact]
	public void InGameAdSpacingGrowsTwoThreeFourGamesThenStays()
	{
		// Reflection sets the private static starting gap to 1 before the boot.
		typeof(PopupAddManager).GetField("numGamesToBePlayedToShowAd", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, 1);
		World.Boot();
		AfterAGame();
		Globals.playerActions.gamesPlayedAfterLastAd = 0;

		string gaps = "";
		// Each round adds a game, caches an ad and tries an in-game ad, and the counter's value
		// just before a reset is recorded as the gap. Ads fall on games 2, 5, 9 and 13, and game
		// 14 leaves the counter at 1.
		for (int game = 1; game <= 14; game++)
		{
			Globals.playerActions.gamesPlayedAfterLastAd++;
			int before = Globals.playerActions.gamesPlayedAfterLastAd;
			PopupAddManager.CacheCBInterstitial();
			PopupAddManager.ShowPopupAd(PopupAddType.InGameAd);
			if (Globals.playerActions.gamesPlayedAfterLastAd == 0)
				gaps += before + " ";
		}
		Assert.Equal("2 3 4 4 ", gaps);
	}

	[Fact]
	public void AdMobStandsInForChartboostAndAGameWaitsWhenNeitherHasAnAd()
	{
		World.Boot();
		AfterAGame();
		// The first regular ad comes from the interstitial cached at boot.
		PopupAddManager.ShowPopupAd(PopupAddType.Regular);
		Assert.Equal(1, TPChartboostManager.interstitialsShown);

		Globals.playerActions.gamesPlayedAfterLastAd = 1;
		// With nothing cached the show fails and the counter stays at 1, so the next attempt tries
		// again.
		PopupAddManager.ShowPopupAd(PopupAddType.Regular);
		Assert.Equal(1, Globals.playerActions.gamesPlayedAfterLastAd);
		// Caching the other manager's interstitial lets the regular ad go through that manager and
		// reset the counter.
		PopupAddManager.CacheAdmobInterstitial();
		PopupAddManager.ShowPopupAd(PopupAddType.Regular);
		Assert.Equal(1, TPAdmobManager.interstitialsShown);
		Assert.Equal(0, Globals.playerActions.gamesPlayedAfterLastAd);

		// AdMob is asked only while Chartboost has nothing.
		PopupAddManager.CacheCBInterstitial();
		PopupAddManager.CacheAdmobInterstitial();
		Assert.False(TPAdmobManager.HasCachedInsterstitial());
	}

	private static void AfterAGame()
	{
		Globals.gamesPlayed = 1;
		Globals.playerActions.gamesPlayedAfterLastAd = 1;
	}

	private static void Key()
	{
		Input.PressKey(KeyCode.Escape);
		Player.Frames(90);
	}

	private static GameObject Obj(string name)
	{
		// Last, unlike the First used in the other files, picks the final match when a name
		// repeats in Player.sceneObjects.
		return Player.sceneObjects.Last(o => o.name == name);
	}

	private static GameObject Plane(int index)
	{
		// Instantiated copies carry the prefab name with "(Clone)" appended.
		return Obj(Scenes.planePrefabs[index].name + "(Clone)");
	}

	private static UILabel Label(string name)
	{
		return Obj(name).GetComponent<UILabel>();
	}

	private static UIButton Button(string name)
	{
		return Obj(name).GetComponent<UIButton>();
	}

	private static AudioManager Audio()
	{
		return World.Get<AudioManager>("Audio Manager");
	}

	private static AirplanePrefs StarterPlane()
	{
		// The starter kit's plane sits at prefs index iap_StarterKitPlane_Index.
		return World.Get<AirplaneManager>("Main Manager").airplanePrefs[MenuGlobals.iap_StarterKitPlane_Index];
	}
}
