/*
 * Opens the garage from the menu with a fixed purse of 500 coins and 3 gems. It drives the garage
 * with the menu messages that World.Send delivers, with mouse drags across the plane carousel, and
 * with store events raised on TPIAPManager. Assertions read label text, button states and panel
 * positions from the scene, along with the airplane prefs and mission list kept on the Main
 * Manager. Tests that check saving end with World.Restart and read the same data again. Values
 * always lists the five stats in the order HitPoint, Armor, Fuel, Maneuver, Damage.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class GarageTests
{
	// Job 10: the garage shows the plane at the camera, a drag selects the next one, Back saves it.
	[Fact]
	public void GarageShowsThePlaneADragSelectsTheNextAndBackSavesIt()
	{
		OpenGarage();
		Assert.Equal("Sparrow", Text("lblPlaneName"));
		// The first plane has hit points 100, armour 50, fuel 100, manoeuvre 50 and damage 20,
		// matching what Play loads in the last test.
		Assert.Equal(new[] { "100", "50", "100", "50", "20" }, Values());
		Assert.Equal("500", Text("lblGarageCoin"));
		Assert.Equal("3", Text("lblGarageGem"));
		Assert.True(Button("btnGaragePlay").isEnabled);
		Assert.False(Obj("panelPlaneLock").activeSelf);

		// Between two planes Play is off, even over an unlocked one.
		Input.SetMouse(true, 900, 300);
		Player.Frames(5);
		Input.SetMouse(true, 700, 300);
		Player.Frames(5);
		Assert.False(Button("btnGaragePlay").isEnabled);
		// Carrying on to 300 and releasing lets the carousel settle on the second plane over 120
		// frames.
		Input.SetMouse(true, 300, 300);
		Player.Frames(5);
		Input.SetMouse(false, 300, 300);
		Player.Frames(120);

		Assert.Equal(1, Globals.selectedPlane.index);
		Assert.Equal("Falcon", Text("lblPlaneName"));
		Assert.Equal(new[] { "150", "80", "120", "70", "40" }, Values());
		// The second plane is locked behind a coin price, so the lock panel shows and Play stays
		// off.
		Assert.True(Obj("panelPlaneLock").activeSelf);
		Assert.Equal("25,000", Text("lblPlaneLockCoin"));
		Assert.False(Button("btnGaragePlay").isEnabled);

		// Restart brings back index 1 even though this test makes no PlayerPrefs.Save call.
		World.Send("OnGarageBackClicked");
		Assert.Equal(MenuState.MainMenu, MenuGlobals.menuState);
		World.Restart();
		Assert.Equal(1, Globals.selectedPlane.index);
	}

	[Fact]
	public void DragStopsAtTheFirstAndTheLastPlane()
	{
		OpenGarage();
		// Dragging right from the first plane leaves it selected.
		Drag(100, 1200);
		Assert.Equal(0, Globals.selectedPlane.index);
		Assert.Equal("Sparrow", Text("lblPlaneName"));

		// Four long drags to the left are more than enough to reach the end, yet the index stops
		// at 5, a store plane whose lock shows a price in dollars instead of coins.
		for (int i = 0; i < 4; i++)
			Drag(1200, 100);
		Assert.Equal(5, Globals.selectedPlane.index);
		Assert.Equal("Comet", Text("lblPlaneName"));
		Assert.Equal("$3.99", Text("lblPlaneLockCoinIAP"));
	}

	[Fact]
	public void ClicksWhileTheGaragePanelsMoveInAreIgnored()
	{
		World.Menu();
		Globals.playerStats.totalCoins = 500;
		GameObject menuManager = GameObject.Find("Menu Manager");
		// The panels are still sliding in 30 frames after the click, so the upgrade click is
		// dropped and coins and hit points stay as they were.
		menuManager.SendMessage("OnMainGarageClicked");
		Player.Frames(30);
		menuManager.SendMessage("OnGaragePlaneHitPointClicked");

		Assert.Equal(500, Globals.playerStats.totalCoins);
		Assert.Equal(100, Prefs(0).startHitPoint);
	}

	// Job 11: the tabs switch the panel; the store popup opens and closes.
	[Fact]
	public void TabsSwitchThePanelAndTheStorePopupOpensAndCloses()
	{
		OpenGarage();
		World.Send("OnGarageShopClicked");
		// The shown tab sits at y 0 and the tab it replaced slides to -400. The shown tab's own
		// button is disabled.
		Assert.Equal(0f, Obj("panelGarageTabShop").transform.localPosition.y);
		Assert.Equal(-400f, Obj("panelGarageTabPlane").transform.localPosition.y);
		Assert.Equal("$1.99", Text("lblShopPlane1Price"));
		Assert.False(Button("btnGarageTabShop").isEnabled);

		World.Send("OnGarageFreeCoinsClicked");
		Assert.Equal(0f, Obj("panelGarageTabFreeCoins").transform.localPosition.y);
		Assert.Equal(-400f, Obj("panelGarageTabShop").transform.localPosition.y);
		Assert.Equal("Earn free coins!", Text("lblFreeCoinsInfo"));

		World.Send("OnGaragePlaneClicked");
		Assert.Equal(0f, Obj("panelGarageTabPlane").transform.localPosition.y);
		Assert.Equal(-400f, Obj("panelGarageTabFreeCoins").transform.localPosition.y);

		// The store popup opens at full scale. Closing it shrinks it to 0 at once and hides it
		// within 60 frames.
		World.Send("OnGarageStoreClicked");
		Assert.True(Obj("panelIAP").activeSelf);
		Assert.Equal(1f, Obj("panelIAP").transform.localScale.x);
		World.Send("OnGarageStoreCloseClicked");
		Assert.Equal(0f, Obj("panelIAP").transform.localScale.x);
		Player.Frames(60);
		Assert.False(Obj("panelIAP").activeSelf);
	}

	[Fact]
	public void UnavailableProductsShowNAAndNoInternetIsTold()
	{
		World.Menu();
		// Neither is reset between tests, so both are put back.
		TPIAPManager.plane2IsAvailable = false;
		Application.internetReachability = NetworkReachability.NotReachable;
		try
		{
			// While plane2IsAvailable is false, the plane at index 4 shows N/A in place of its
			// store price and its buy button is disabled.
			Globals.selectedPlane.index = 4;
			World.Send("OnMainGarageClicked");
			Assert.Equal("N/A", Text("lblPlaneLockCoinIAP"));
			Assert.False(Button("btnPlaneBuy").isEnabled);

			World.Send("OnGarageShopClicked");
			// Only the unavailable product reads N/A; the first store plane keeps its price.
			Assert.Equal("N/A", Text("lblShopPlane2Price"));
			Assert.Equal("$1.99", Text("lblShopPlane1Price"));
			World.Send("OnGarageFreeCoinsClicked");
			Assert.Equal("No internet connection.", Text("lblFreeCoinsInfo"));
		}
		finally
		{
			TPIAPManager.plane2IsAvailable = true;
			Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		}
	}

	// Job 12: each upgrade adds 10 for Utility's cost and is saved.
	[Fact]
	public void EachUpgradeAddsTenForItsCostAndIsSaved()
	{
		OpenGarage();
		Globals.playerStats.totalCoins = 2000;
		AirplanePrefs prefs = Prefs(0);
		// Each of the five stats is raised once by its garage upgrade message.
		foreach (string stat in new[] { "HitPoint", "Armor", "Fuel", "Maneuver", "Damage" })
			World.Send("OnGaragePlane" + stat + "Clicked");

		// 300 + 200 + 300 + 200 + 140: 100 plus twice the stat, rounded to 10.
		Assert.Equal(860, Globals.playerStats.totalCoins);
		Assert.Equal(new[] { "110", "60", "110", "60", "30" }, Values());
		// currentArmor follows the armour upgrade to 60 as well.
		Assert.Equal(60, prefs.currentArmor);
		PlayerPrefs.Save();
		World.Restart();
		prefs = Prefs(0);
		Assert.Equal(860, Globals.playerStats.totalCoins);
		// After the restart all six saved values hold, with start and current armour both at 60.
		Assert.Equal(new[] { 110, 60, 60, 110, 60, 30 }, new[] { prefs.startHitPoint, prefs.startArmor, prefs.currentArmor, prefs.startFuel, prefs.startManeuver, prefs.startDamage });
	}

	[Fact]
	public void RepairRestoresTheBoughtArmourAndCountsForMissions()
	{
		World.Menu();
		Globals.playerStats.totalCoins = 500;
		// With current armour at 30, under the bought 50, the garage offers a repair in place of
		// the armour upgrade, and the armour price label shows the 100-coin repair cost.
		Prefs(0).currentArmor = 30;
		World.Send("OnMainGarageClicked");
		Assert.True(Obj("btnPlaneRepair").activeSelf);
		Assert.False(Obj("btnPlaneArmor").activeSelf);
		Assert.Equal("100", Text("lblPlaneArmorCoin"));

		// The repair brings armour back to 50 for 100 coins (500 to 400) and swaps the two buttons
		// back.
		World.Send("OnGaragePlaneRepairClicked");
		Assert.Equal(50, Prefs(0).currentArmor);
		Assert.Equal(400, Globals.playerStats.totalCoins);
		Assert.False(Obj("btnPlaneRepair").activeSelf);
		Assert.True(Obj("btnPlaneArmor").activeSelf);
		MissionManager missions = World.Get<MissionManager>("Main Manager");
		// The mission at index 1 is completed by this single repair, and the one at index 2 counts
		// the 100 coins spent.
		Assert.True(missions.missionList[1].isCompleted);
		Assert.Equal(100, missions.missionList[2].currentCount);
	}

	[Fact]
	public void TooFewCoinsOpensTheCoinPopupAndChangesNothing()
	{
		OpenGarage();
		// Hit points at 100 cost 100 + 2 × 100 = 300 to upgrade, so 250 coins leave the player 50
		// short.
		Globals.playerStats.totalCoins = 250;
		World.Send("OnGaragePlaneHitPointClicked");

		// The store popup opens instead of the upgrade, and coins, hit points and the spend
		// mission all stay as they were.
		Assert.True(MenuGlobals.isPanelStoreActive);
		Assert.Equal(1f, Obj("panelIAP").transform.localScale.x);
		Assert.Equal("You need 50 more coins.", Text("lblEventDisplayer"));
		Assert.Equal(250, Globals.playerStats.totalCoins);
		Assert.Equal(100, Prefs(0).startHitPoint);
		Assert.Equal(0, World.Get<MissionManager>("Main Manager").missionList[2].currentCount);
	}

	// Job 13: a coin-locked plane unlocks for Utility.CalculatePlaneCost().
	[Fact]
	public void CoinLockedPlaneUnlocksForItsPrice()
	{
		OpenGarage();
		Globals.playerStats.totalCoins = 30000;
		// A drag from 900 to 300 moves one plane along, to the coin-locked second plane; 30,000
		// coins cover its 25,000 price.
		Drag(900, 300);
		World.Send("OnGaragePlaneBuyClicked");

		Assert.False(Prefs(1).isLocked);
		// The price charged is Utility.CalculatePlaneCost(), and once unlocked the plane enables
		// Play and its upgrade buttons.
		Assert.Equal(30000 - Utility.CalculatePlaneCost(), Globals.playerStats.totalCoins);
		Assert.False(Obj("panelPlaneLock").activeSelf);
		Assert.True(Button("btnGaragePlay").isEnabled);
		Assert.True(Button("btnPlaneHitPoint").isEnabled);
	}

	[Fact]
	public void StorePlaneWaitsUnpaidAndUnlocksOnPurchaseSuccess()
	{
		World.Menu();
		// iap_Plane1_Index is the store plane kept at prefs index 3, as the checks below read it.
		Globals.selectedPlane.index = MenuGlobals.iap_Plane1_Index;
		World.Send("OnMainGarageClicked");
		World.Send("OnGaragePlaneBuyClicked");

		// The buy request names the product and opens a wait box; Escape does not close it while
		// the store has not answered.
		Assert.Equal(TPIAPManager.plane1Str, TPIAPManager.lastRequestedProduct);
		Assert.Equal("Please wait...", Text("lblMessageBoxText"));
		Input.PressKey(KeyCode.Escape);
		Player.Frames(60);
		Assert.True(Obj("panelMessageBox").activeSelf);
		Assert.True(Prefs(3).isLocked);

		// Raising the success event unlocks the plane and swaps the wait text for a thank-you with
		// an OK button. The unlock survives a restart.
		TPIAPManager.iapPurchaseNonconsumableSuccessEvent(TPIAPManager.plane1Str);
		Player.Frames(5);
		Assert.False(Prefs(3).isLocked);
		Assert.Equal("Purchase successful. Thank you!", Text("lblMessageBoxText"));
		Assert.True(Obj("btnMessageBoxOK").activeSelf);
		Assert.True(Button("btnGaragePlay").isEnabled);
		World.Restart();
		Assert.False(Prefs(3).isLocked);
	}

	[Fact]
	public void RestoreUnlocksAStorePlaneAndStaysQuietOnceOwned()
	{
		OpenGarage();
		// A restore event for plane3Str unlocks the plane at index 5 and opens a message box.
		TPIAPManager.iapPurchaseRestoreEvent(TPIAPManager.plane3Str);
		Assert.False(Prefs(5).isLocked);
		Assert.Equal("Your purchase has been restored.", Text("lblMessageBoxText"));
		MessageBoxManager box = World.Get<MessageBoxManager>("Menu Manager");
		Assert.True(box.IsActive());
		World.Send("OnMessageBoxOKClicked");

		// Restoring a plane already owned opens no box, and the plane at index 4 stays locked
		// throughout.
		TPIAPManager.iapPurchaseRestoreEvent(TPIAPManager.plane3Str);
		Assert.False(box.IsActive());
		Assert.True(Prefs(4).isLocked);
		World.Restart();
		Assert.False(Prefs(5).isLocked);
	}

	// Job 14: the missions popup shows three missions; a completed one is replaced and the set saved.
	[Fact]
	public void MissionsPopupReplacesACompletedMissionAndSavesTheSet()
	{
		OpenGarage();
		// 5000 coins are enough for the six hit point upgrades below.
		Globals.playerStats.totalCoins = 5000;
		World.Send("OnGarageMissionsClicked");
		Assert.Equal("Repair your plane 1 times 0/1", Text("lblMission1"));
		Assert.Equal("Spend 2,000 coins 0/2000", Text("lblMission2"));
		Assert.Equal("Repair your plane 3 times 0/3", Text("lblMission3"));
		World.Send("OnGarageMissionsCloseClicked");
		Assert.False(MenuGlobals.isPanelPopupMenuActive);
		Assert.Equal(0f, Obj("panelPopupMenu").transform.localScale.x);

		// Hit points go from 100 to 160 for 300 + 320 + 340 + 360 + 380 + 400 = 2100 coins, which
		// completes the 2,000 spend mission.
		for (int i = 0; i < 6; i++)
			World.Send("OnGaragePlaneHitPointClicked");
		World.Send("OnGarageMissionsClicked");
		// The completed second mission is replaced by the 10,000 spend mission (mission 4), and
		// the other two stay in place.
		Assert.Equal("Spend 10,000 coins 0/10000", Text("lblMission2"));
		Assert.True(Button("btnPopupMenuClose").isEnabled);
		Assert.Equal(new[] { 1, 4, 3 }, World.Get<MissionManager>("Main Manager").activeMissionList);

		PlayerPrefs.Save();
		World.Restart();
		Assert.Equal(new[] { 1, 4, 3 }, World.Get<MissionManager>("Main Manager").activeMissionList);
	}

	// Job 15: Play loads the plane's stats and opens the difficulty menu; its Back returns.
	[Fact]
	public void PlayLoadsThePlaneAndOpensTheDifficultyMenuWhoseBackReturns()
	{
		OpenGarage();
		World.Send("OnGaragePlayClicked");

		Assert.Equal(MenuState.DifficultyMenu, MenuGlobals.menuState);
		Assert.Equal(0f, Obj("panelDifficulty").transform.localPosition.y);
		SelectedPlane plane = Globals.selectedPlane;
		// Play copies the first plane's stats into Globals.selectedPlane: health, armour and fuel
		// start full, and speed starts at 150.
		Assert.Equal(new[] { 100f, 100f, 50f, 50f, 100f, 100f, 50f, 20f }, new[] { plane.maxHealth, plane.currentHealth, plane.maxArmor, plane.currentArmor, plane.maxFuel, plane.currentFuel, plane.maneuverability, plane.planeDamage });
		Assert.Equal(150, plane.initialSpeed);

		// Back from the difficulty menu returns to the garage with the first plane still shown.
		World.Send("OnDifficultyBackClicked");
		Assert.Equal(MenuState.GarageMenu, MenuGlobals.menuState);
		Assert.Equal(-400f, Obj("panelDifficulty").transform.localPosition.y);
		Assert.Equal(0f, Obj("panelGarageBottom").transform.localPosition.y);
		Assert.Equal("Sparrow", Text("lblPlaneName"));
	}

	private static void OpenGarage()
	{
		World.Menu();
		// Fixed coins and gems keep the purse labels and the price checks predictable.
		Globals.playerStats.totalCoins = 500;
		Globals.playerStats.totalGems = 3;
		World.Send("OnMainGarageClicked");
	}

	private static void Drag(float fromX, float toX)
	{
		// The drag presses, moves after 5 frames, releases after 5 more, then waits 120 frames for
		// the carousel to settle.
		Input.SetMouse(true, fromX, 300);
		Player.Frames(5);
		Input.SetMouse(true, toX, 300);
		Player.Frames(5);
		Input.SetMouse(false, toX, 300);
		Player.Frames(120);
	}

	private static string[] Values()
	{
		return new[] { "HitPoint", "Armor", "Fuel", "Maneuver", "Damage" }.Select(stat => Text("lblPlane" + stat + "Value")).ToArray();
	}

	private static AirplanePrefs Prefs(int index)
	{
		// AirplaneManager on the Main Manager holds the prefs list, indexed by plane.
		return World.Get<AirplaneManager>("Main Manager").airplanePrefs[index];
	}

	private static GameObject Obj(string name)
	{
		return Player.sceneObjects.First(o => o.name == name);
	}

	private static string Text(string name)
	{
		return Obj(name).GetComponent<UILabel>().text;
	}

	private static UIButton Button(string name)
	{
		return Obj(name).GetComponent<UIButton>();
	}
}
