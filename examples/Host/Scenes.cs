/*
 * Builds the engine-side objects the scripts expect, each found by its name. Boot fills
 * planePrefabs and makes the persistent objects through Player.Build, while Menu and Flight pass
 * builders to Player.LoadScene for their scenes. Make creates a named object with an optional
 * parent and the given components, and Prefab creates a prefab whose Renderer box gives its size.
 * The planePrefabs list is shared: Boot fills it, AirplaneManager receives the same list, and
 * Flight instantiates the entry at Globals.selectedPlane.index, so Boot must run before Flight.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The engine's part: builds the objects that the scenes and prefabs would hold, by the names the
/// scripts look up, with placeholder data (blank art, plain boxes with bounds).
/// </summary>
public static class Scenes
{
	/// <summary>
	/// A plane's position in the list is its index, which is also used for its tag and by Flight.
	/// </summary>
	public static List<GameObject> planePrefabs = new List<GameObject>();

	/// <summary>
	/// The parent is set before any component is added, and components are added in the order
	/// given; a null parent leaves the object at the top level.
	/// </summary>
	private static GameObject Make(string name, GameObject parent, params Type[] components)
	{
		GameObject obj = new GameObject(name);
		if (parent != null)
			obj.transform.parent = parent.transform;
		foreach (Type component in components)
			obj.AddComponent(component);
		return obj;
	}

	private static GameObject Prefab(string name, Vector3 size, params Type[] components)
	{
		// Prefabs come from CreatePrefab rather than new GameObject, and each one gets a Renderer
		// with the given boundsSize before any other component.
		GameObject prefab = GameObject.CreatePrefab(name);
		prefab.AddComponent<Renderer>().boundsSize = size;
		foreach (Type component in components)
			prefab.AddComponent(component);
		return prefab;
	}

	private static GameObject Plane(int index, string name, bool locked, bool iap, int hitPoint, int armor, int fuel, int maneuver, int damage)
	{
		// Every plane is a 10 x 3 x 10 box with physics, its values and the mover.
		GameObject plane = Prefab(name, new Vector3(10, 3, 10), typeof(Rigidbody), typeof(Collider), typeof(AirplanePrefs), typeof(PlaneMover));
		plane.tag = "Plane" + index;
		foreach (string child in new[] { "Propeller", "Trail1", "Trail2", "Fire1", "Body" })
			Make(child, plane, typeof(Renderer));
		AirplanePrefs prefs = plane.GetComponent<AirplanePrefs>();
		prefs.planeName = name;
		prefs.isLocked = locked;
		prefs.isIAP = iap;
		// Speed grows by ten per index, and each max is the start value plus 200: Falcon, at index
		// 1, gets speed 160, hit points 150 of 350 and armor 80 of 280.
		prefs.initialSpeed = 150 + 10 * index;
		prefs.startHitPoint = hitPoint; prefs.maxHitPoint = hitPoint + 200;
		// Armor is the only stat with a current value, and it starts equal to the start armor.
		prefs.startArmor = armor; prefs.currentArmor = armor; prefs.maxArmor = armor + 200;
		prefs.startFuel = fuel; prefs.maxFuel = fuel + 200;
		prefs.startManeuver = maneuver; prefs.maxManeuver = maneuver + 200;
		prefs.startDamage = damage; prefs.maxDamage = damage + 200;
		return plane;
	}

	/// <summary>
	/// The boot objects, made once before the first scene and kept across scenes.
	/// </summary>
	public static void Boot()
	{
		// The order here sets each plane's index; only Sparrow starts unlocked, and the last four
		// are marked isIAP.
		planePrefabs = new List<GameObject>
		{
			Plane(0, "Sparrow", false, false, 100, 50, 100, 50, 20),
			Plane(1, "Falcon", true, false, 150, 80, 120, 70, 40),
			Plane(2, "Starter", true, true, 200, 100, 150, 90, 60),
			Plane(3, "Hornet", true, true, 220, 120, 160, 100, 70),
			Plane(4, "Viper", true, true, 240, 140, 170, 110, 80),
			Plane(5, "Comet", true, true, 260, 160, 180, 120, 90),
		};

		// The builder makes Audio Manager and Main Manager, which carries the airplane list, the
		// mission manager and both pools.
		Player.Build(() =>
		{
			Make("Audio Manager", null, typeof(AudioManager));

			GameObject mainManager = Make("Main Manager", null, typeof(AirplaneManager), typeof(MissionManager), typeof(ItemPoolManager), typeof(TerrainPoolManager));
			// AirplaneManager receives this same list, so its prefs follow the plane indexes.
			mainManager.GetComponent<AirplaneManager>().airplaneList = planePrefabs;

			ItemPoolManager items = mainManager.GetComponent<ItemPoolManager>();
			Vector3 itemSize = new Vector3(2, 2, 2);
			items.fuelPrefab = Prefab("Fuel", itemSize);
			items.coinPrefab = Prefab("Coin", itemSize);
			items.gemPrefab = Prefab("Gem", itemSize);
			// Only the power-ups and the power-down carry PowerUpRotator; fuel, coin, gem and the
			// back markers are bare boxes.
			items.powerUpPrefabList = new List<GameObject> { Prefab("PowerUpInvulnerable", itemSize, typeof(PowerUpRotator)), Prefab("PowerUpAutoPilot", itemSize, typeof(PowerUpRotator)) };
			items.powerDownPrefabList = new List<GameObject> { Prefab("PowerDownDrunk", itemSize, typeof(PowerUpRotator)) };
			items.backYellowPrefab = Prefab("BackYellow", itemSize);
			items.backRedPrefab = Prefab("BackRed", itemSize);
			items.backGreenPrefab = Prefab("BackGreen", itemSize);

			// Straight pieces are 300 long along their own x axis, which the pool's quarter turn
			// lays along z; turn pieces are 300 x 300 squares.
			TerrainPoolManager terrains = mainManager.GetComponent<TerrainPoolManager>();
			Vector3 straightSize = new Vector3(300, 2, 40);
			Vector3 turnSize = new Vector3(300, 2, 300);
			// There are three straight variants and two of each turn, all the same size within
			// their kind.
			terrains.goStraightPrefabs = new List<GameObject> { Prefab("Straight0", straightSize), Prefab("Straight1", straightSize), Prefab("Straight2", straightSize) };
			terrains.turnLeftPrefabs = new List<GameObject> { Prefab("Left0", turnSize), Prefab("Left1", turnSize) };
			terrains.turnRightPrefabs = new List<GameObject> { Prefab("Right0", turnSize), Prefab("Right1", turnSize) };

			// MainManager is added last, after the airplane list and the pool lists have been
			// assigned on the same object.
			mainManager.AddComponent<MainManager>();
		});

		// The host steers with its pointer.
		Globals.controlSettings.useMouse = true;
	}

	public static void Menu()
	{
		Player.LoadScene("menu", () =>
		{
			// The camera is made with the MainCamera tag, then fetched again by name to place it
			// 25 units behind the origin and 4 up.
			Make("Main Camera", null, typeof(Camera), typeof(MenuCameraMover)).tag = "MainCamera";
			GameObject.Find("Main Camera").transform.position = new Vector3(0, 4, -25);

			// panelTransparency has no components, while panelTransparency2 carries a UIPanel and
			// a black background at 0.8 alpha.
			GameObject transparency = Make("panelTransparency", null);
			Make("transparentBackground", transparency, typeof(UISprite));
			GameObject transparency2 = Make("panelTransparency2", null, typeof(UIPanel));
			Make("transparentBackground2", transparency2, typeof(UISprite)).GetComponent<UISprite>().color = new Color(0, 0, 0, 0.8f);

			// Main menu
			GameObject mainBottom = Make("panelMainBottom", null, typeof(MenuItemTweener));
			Make("btnMainMoreGames", mainBottom, typeof(UIButton));
			Make("btnMainQuadelor", mainBottom, typeof(UIButton));
			Make("btnMainCampaign", mainBottom, typeof(UIButton));
			Make("panelMainCampaignDailyOffer", mainBottom);
			Make("lblMainCampaignHeader", mainBottom, typeof(UILabel));
			Make("lblMainCampaignTimer", mainBottom, typeof(UILabel));
			GameObject mainBottomLeft = Make("panelMainBottomLeft", null, typeof(MenuItemTweener));
			Make("btnMainLeaderboard", mainBottomLeft, typeof(UIButton));
			Make("btnMainAchievements", mainBottomLeft, typeof(UIButton));
			Make("btnMainGPSignIn", mainBottomLeft, typeof(UIButton));
			Make("btnMainGPSignOut", mainBottomLeft, typeof(UIButton));
			Make("panelMainBottomRight", null, typeof(MenuItemTweener));
			Make("panelMainLeft", null, typeof(MenuItemTweener));
			Make("imgMainLogo", null, typeof(MenuPopupTweener));
			GameObject highScore = Make("panelHighScore", null, typeof(MenuItemTweener));
			Make("lblHighScoreValue", highScore, typeof(UILabel));

			// Settings and info
			GameObject settings = Make("panelSettings", null, typeof(MenuPopupTweener));
			Make("sldSettingsMusic", settings, typeof(UISlider));
			Make("sldSettingsSound", settings, typeof(UISlider));
			// Nine settings buttons, each with only a UIButton.
			foreach (string name in new[] { "btnSettingsMusicOn", "btnSettingsMusicOff", "btnSettingsSoundOn", "btnSettingsSoundOff", "btnSettingsEnglish", "btnSettingsTurkish",
				"btnSettingsImmersiveChecked", "btnSettingsImmersiveUnchecked", "btnSettingsControls" })
				Make(name, settings, typeof(UIButton));
			foreach (string name in new[] { "imgSettingsGraphicsHigh", "imgSettingsGraphicsMedium", "imgSettingsGraphicsLow" })
				Make(name, settings, typeof(UISprite));
			// The graphics combo has both a button and a popup list, so Describe prints its
			// enabled state and its value.
			Make("cbSettingsGraphics", settings, typeof(UIButton), typeof(UIPopupList));
			Make("panelInfo", null, typeof(MenuPopupTweener));
			GameObject starterKit = Make("panelStarterKit", null, typeof(MenuPopupTweener));
			Make("lblStarterKitBuy", starterKit, typeof(UILabel));

			// Popups
			foreach (string name in new[] { "panelControls", "panelCalibration", "panelInitialControls", "panelFacebookAward", "panelGooglePlayPopup", "panelRateUsPopup", "panelLevelAward", "panelRankAward" })
				Make(name, null, typeof(MenuPopupTweener));
			GameObject facebookPopup = Make("panelFacebookPopup", null, typeof(MenuPopupTweener));
			Make("btnFacebookPopupDontShowChecked", facebookPopup, typeof(UIButton));
			Make("btnFacebookPopupDontShowUnchecked", facebookPopup, typeof(UIButton));
			GameObject social = Make("panelSocial", null, typeof(MenuPopupTweener));
			Make("panelSocialFBInvite", social);
			Make("panelSocialFBLogin", social);
			Make("panelSocialFBLoginReward", social);
			Make("btnMainFBLogout", social, typeof(UIButton));
			Make("panelSocialHighScores", social);

			// Garage
			GameObject garageBottom = Make("panelGarageBottom", null, typeof(MenuItemTweener));
			Make("btnGaragePlay", garageBottom, typeof(UIButton));
			Make("panelGarageBottomLeft", null, typeof(MenuItemTweener));
			Make("panelGarageBottomRight", null, typeof(MenuItemTweener));
			// These tab buttons sit at the top level rather than under a panel, and each has its
			// own tweener.
			foreach (string name in new[] { "btnGarageTabPlane", "btnGarageTabShop", "btnGarageTabFreeCoins" })
				Make(name, null, typeof(MenuItemTweenerWithoutAnchor), typeof(UIButton));
			GameObject money = Make("panelGarageMoney", null, typeof(MenuItemTweener));
			Make("lblGarageCoin", money, typeof(UILabel));
			Make("lblGarageGem", money, typeof(UILabel));
			Make("bckGarageMoney", money, typeof(UISprite));
			GameObject tabPlane = Make("panelGarageTabPlane", null, typeof(MenuItemTweenerWithoutAnchor));
			// Each stat gets five objects; Armor, for example, gives lblPlaneArmorValue,
			// progPlaneArmor, lblPlaneArmorCoin, btnPlaneArmor and imgPlaneArmorCoin.
			foreach (string stat in new[] { "HitPoint", "Armor", "Fuel", "Maneuver", "Damage" })
			{
				Make("lblPlane" + stat + "Value", tabPlane, typeof(UILabel));
				Make("progPlane" + stat, tabPlane, typeof(UISlider));
				Make("lblPlane" + stat + "Coin", tabPlane, typeof(UILabel));
				Make("btnPlane" + stat, tabPlane, typeof(UIButton));
				Make("imgPlane" + stat + "Coin", tabPlane, typeof(UISprite));
			}
			Make("btnPlaneRepair", tabPlane, typeof(UIButton));
			Make("lblPlaneName", tabPlane, typeof(UILabel));
			Make("lblPlaneSwipe", tabPlane, typeof(UILabel));
			// The lock panel sits inside the plane tab, so Snapshot keys its children as
			// panelPlaneLock/name.
			GameObject planeLock = Make("panelPlaneLock", tabPlane);
			Make("lblPlaneLockCoinIAP", planeLock, typeof(UILabel));
			Make("lblPlaneLockCoin", planeLock, typeof(UILabel));
			Make("imgPlaneLockCoin", planeLock, typeof(UISprite));
			Make("btnPlaneBuy", planeLock, typeof(UIButton));
			GameObject tabShop = Make("panelGarageTabShop", null, typeof(MenuItemTweenerWithoutAnchor));
			foreach (string name in new[] { "lblShopStarterKitPrice", "lblShopPlane1Price", "lblShopPlane2Price", "lblShopPlane3Price" })
				Make(name, tabShop, typeof(UILabel));
			// The inner call makes the panel first, then the label goes under it.
			Make("lblFreeCoinsInfo", Make("panelGarageTabFreeCoins", null, typeof(MenuItemTweenerWithoutAnchor)), typeof(UILabel));
			Make("panelIAP", null, typeof(MenuPopupTweener));
			GameObject missions = Make("panelPopupMenu", null, typeof(MenuPopupTweener));
			Make("btnPopupMenuClose", missions, typeof(UIButton));
			foreach (string name in new[] { "lblMission1", "lblMission2", "lblMission3" })
				Make(name, missions, typeof(UILabel));
			Make("panelDifficulty", null, typeof(MenuItemTweener));

			// The message box and event label are made before Menu Manager, whose EventDisplayer
			// looks up lblEventDisplayer by name when it wakes.
			MessageBox(null);

			// MenuManager wakes first: it looks up the panels that the others switch off.
			GameObject menuManager = Make("Menu Manager", null, typeof(MenuManager), typeof(MissionGUIManager), typeof(MessageBoxManager), typeof(EventDisplayer),
				typeof(MenuControlsManager), typeof(MenuDifficultyManager), typeof(MenuStoreManager), typeof(MenuFreeCoinsManager), typeof(MenuMissionController),
				typeof(PopupIAPManager), typeof(MenuGarageManager), typeof(MenuSocialManager));
			// Sparkles carries a ParticleSystem; the friend prefab below gets its label and image
			// children before it is handed to MenuSocialManager.
			menuManager.GetComponent<MenuGarageManager>().sparklesPrefab = Prefab("Sparkles", Vector3.one, typeof(ParticleSystem));
			GameObject friend = Prefab("panelSocialFriend", Vector3.one);
			Make("lblSocialFriendName", friend, typeof(UILabel));
			Make("lblSocialFriendScore", friend, typeof(UILabel));
			Make("imgSocialFriendAvatar", friend, typeof(UITexture));
			Make("imgSocialFriendBackground", friend, typeof(UISprite));
			menuManager.GetComponent<MenuSocialManager>().panelSocialFriendPrefab = friend;
		});
	}

	/// <summary>
	/// The message box and event label that MessageBoxManager and EventDisplayer show.
	/// </summary>
	private static void MessageBox(GameObject parent)
	{
		// With a null parent, every piece is top-level except the button labels, which sit inside
		// their buttons; lblEventDisplayer is a sibling of the panel, not a child of it.
		GameObject messageBox = Make("panelMessageBox", parent, typeof(MenuPopupTweener));
		Make("lblMessageBoxText", messageBox, typeof(UILabel));
		Make("lblMessageBoxOK", Make("btnMessageBoxOK", messageBox, typeof(UIButton)), typeof(UILabel));
		Make("lblMessageBoxCancel", Make("btnMessageBoxCancel", messageBox, typeof(UIButton)), typeof(UILabel));
		Make("lblEventDisplayer", parent, typeof(UILabel));
	}

	/// <summary>
	/// The flight scene: it flies Globals.selectedPlane as the garage's Play left it; the flight's
	/// statistics start from zero.
	/// </summary>
	public static void Flight()
	{
		// Reset before the scene loads, so the flight's first snapshot shows a distance of 0.00.
		Globals.gameStats = new GameStats();

		Player.LoadScene("flight", () =>
		{
			// The chosen prefab is cloned 10 units above the origin, the same height
			// HandicapHandler uses; Snapshot keeps the clone because it has a PlaneMover.
			UnityEngine.Object.Instantiate(planePrefabs[Globals.selectedPlane.index], new Vector3(0, 10, 0), Quaternion.identity);

			// Both components share one object because InGameInputManager gets the joystick with
			// GetComponent in Awake.
			Make("Input Manager", null, typeof(JoystickController), typeof(InGameInputManager));

			MessageBox(null);
			// As in the menu, the label that MessageBox just made is in place before this
			// EventDisplayer looks it up.
			Make("Game Manager", null, typeof(EventDisplayer), typeof(MessageBoxManager));

			List<GameObject> kamikazes = new List<GameObject>();
			// Three kamikazes start inactive, each with two children both named Exclamation;
			// HandicapHandler reuses them in turn (0, 1, 2, 0) and switches each one off and on
			// when it is placed.
			for (int i = 0; i < 3; i++)
			{
				GameObject kamikaze = Make("Kamikaze", null, typeof(Renderer), typeof(KamikazeHandler));
				Make("Exclamation", kamikaze, typeof(Renderer));
				Make("Exclamation", kamikaze, typeof(Renderer));
				kamikaze.SetActive(false);
				kamikazes.Add(kamikaze);
			}

			GameObject landscapeManager = Make("Landscape Manager", null, typeof(ScenarioManager), typeof(LandscapeManager), typeof(HandicapHandler), typeof(ItemHandler));
			// The list is handed over once all three exist, and HandicapHandler indexes it modulo
			// its count.
			landscapeManager.GetComponent<HandicapHandler>().handicaps = kamikazes;
		});
	}
}
