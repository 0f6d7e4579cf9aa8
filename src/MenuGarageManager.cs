/*
 * Runs the garage screen of the main menu. Awake finds its widgets by scene object name, and every
 * FixedUpdate redraws the coin and gem counters, the selected plane's stat bars and upgrade
 * buttons, the lock panel and the play button from the shared Globals and MenuGlobals state. Each
 * click handler does nothing unless MenuGlobals.menuButtonMode is Ready. The handlers switch tabs
 * through ActivateGaragePanel, open the missions, social and store popups, spend coins on
 * upgrades, repair or unlocking, and save through SaveManager. Store-bought planes are requested
 * from TPIAPManager, and its static events, subscribed in Start and removed in OnDestroy, unlock
 * the plane when the result arrives.
 */
using UnityEngine;
using System.Collections.Generic;

public class MenuGarageManager : MonoBehaviour 
{
	/// <summary>
	/// Instantiated once in Awake. The particle system it carries is handed to MissionGUIManager
	/// rather than played here.
	/// </summary>
	public GameObject sparklesPrefab;
	private ParticleSystem sparkles;
	private Transform sparklesTrans;
	
	/// <summary>
	/// Anchored tweeners that slide in on ActivateGarageMenu and out on DeactivateGarageMenu,
	/// called with MoveIn(false) and MoveOut(false).
	/// </summary>
	private MenuItemTweener panelGarageBottom;
	private MenuItemTweener panelGarageBottomLeft;
	private MenuItemTweener panelGarageBottomRight;
	private UIButton btnGaragePlay;
	/// <summary>
	/// The three tab buttons as tweeners. The same scene objects are fetched again below as
	/// UIButton so the active tab can be disabled.
	/// </summary>
	private MenuItemTweenerWithoutAnchor btnGarageTabPlane;
	private MenuItemTweenerWithoutAnchor btnGarageTabShop;
	private MenuItemTweenerWithoutAnchor btnGarageTabFreeCoins;
	private MenuItemTweener panelGarageMoney;
	private MenuItemTweener panelHighScore;
	
	private UILabel lblPlaneName;
	private UILabel lblGarageCoin;
	private UILabel lblGarageGem;
	/// <summary>
	/// Background sprite behind the money counters. UpdateMoneyGUI widens it as the larger counter
	/// gains digits.
	/// </summary>
	private UISprite bckGarageMoney;
	
	/// <summary>
	/// Tab bodies. ActivateGaragePanel keeps at most one of them moved in and records which one in
	/// MenuGlobals.activeGaragePanel.
	/// </summary>
	private MenuItemTweenerWithoutAnchor panelGarageTabPlane;
	private MenuItemTweenerWithoutAnchor panelGarageTabShop;
	private MenuItemTweenerWithoutAnchor panelGarageTabFreeCoins;
	
	/// <summary>
	/// UIButton components on the tab objects. The tab being shown is disabled and the other two
	/// are enabled, so a click on the current tab cannot restart its animation.
	/// </summary>
	private UIButton btnGarageTabPlaneBtn;
	private UIButton btnGarageTabShopBtn;
	private UIButton btnGarageTabFreeCoinsBtn;
	
	private UILabel lblPlaneHitPointValue;
	private UILabel lblPlaneArmorValue;
	private UILabel lblPlaneFuelValue;
	private UILabel lblPlaneManeuverValue;
	private UILabel lblPlaneDamageValue;
	
	/// <summary>
	/// Transforms of the stat bars. Their x scale is set from each stat's cap, so a plane with
	/// higher caps shows longer bars.
	/// </summary>
	private Transform transPlaneHitPoint;
	private Transform transPlaneArmor;
	private Transform transPlaneFuel;
	private Transform transPlaneManeuver;
	private Transform transPlaneDamage;
	
	/// <summary>
	/// Sliders on the same bar objects. Their fill is the current level divided by the cap.
	/// </summary>
	private UISlider sldPlaneHitPoint;
	private UISlider sldPlaneArmor;
	private UISlider sldPlaneFuel;
	private UISlider sldPlaneManeuver;
	private UISlider sldPlaneDamage;
	
	private UILabel lblPlaneHitPointCoin;
	private UILabel lblPlaneArmorCoin;
	private UILabel lblPlaneFuelCoin;
	private UILabel lblPlaneManeuverCoin;
	private UILabel lblPlaneDamageCoin;
	
	/// <summary>
	/// btnPlaneArmor and btnPlaneRepair share the armor row, and UpdatePlanePanelRightPart keeps
	/// exactly one of the two active.
	/// </summary>
	private UIButton btnPlaneHitPoint;
	private UIButton btnPlaneArmor;
	private UIButton btnPlaneRepair;
	private UIButton btnPlaneFuel;
	private UIButton btnPlaneManeuver;
	private UIButton btnPlaneDamage;
	
	/// <summary>
	/// Coin icons shown and hidden together with the matching cost label for each upgrade row.
	/// </summary>
	private GameObject imgPlaneHitPointCoin;
	private GameObject imgPlaneArmorCoin;
	private GameObject imgPlaneFuelCoin;
	private GameObject imgPlaneManeuverCoin;
	private GameObject imgPlaneDamageCoin;
	
	/// <summary>
	/// Shown while the selected plane is locked. It holds two price labels: a coin price for normal
	/// planes and a store price for IAP planes.
	/// </summary>
	private GameObject panelPlaneLock;
	/// <summary>
	/// Kept both as GameObject and as UILabel because visibility is toggled on the object and the
	/// text on the label.
	/// </summary>
	private GameObject lblPlaneLockCoinIAPObj;
	private UILabel lblPlaneLockCoinIAP;
	private GameObject lblPlaneLockCoinObj;
	private UILabel lblPlaneLockCoin;
	private GameObject imgPlaneLockCoin;
	private UIButton btnPlaneBuy;
	private UILabel lblPlaneSwipe;
	
	/// <summary>
	/// Close button of the missions popup. It is registered in Awake with
	/// missionGUIManager.AddButtonToDisable.
	/// </summary>
	private UIButton btnMissionsClose;
	private MenuPopupTweener panelMissions;
	
	private MenuPopupTweener panelSocial;
	
	//managers and controllers
	private MenuFreeCoinsManager menuFreeCoinsManager;
	private MenuDifficultyManager menuDifficultyManager;
	private MenuMissionController menuMissionController;
	private MissionGUIManager missionGUIManager;
	private AudioManager audioManager;
	private MenuManager menuManager;
	private MenuStoreManager menuStoreManager;
	private PopupIAPManager popupIAPManager;
	private MessageBoxManager messageBoxManager;
	
	//prefabs
	private List<AirplanePrefs> airplanePrefs;

	/// <summary>
	/// A stat cap equal to maxBarValue gives a bar scale of maxBarScale. Example: a cap of 275
	/// gives 0.85 * 275 / 550 = 0.425.
	/// </summary>
	private float maxBarScale = 0.85f;
	private float maxBarValue = 550.0f;
	
	/// <summary>
	/// Starts at -1, which no list index can equal, so the first UpdatePlanePanel call always sets
	/// the swipe label text.
	/// </summary>
	private int oldSelectedPlaneIndex = -1;
	
	//===========================================================================
	//awake
	//===========================================================================
    void Awake()
    {
		// These components sit on the same GameObject as this one. GetComponent returns null when
		// one is absent, and the first call on it then throws.
		menuManager = GetComponent<MenuManager>();
		menuStoreManager = GetComponent<MenuStoreManager>();
		menuFreeCoinsManager = GetComponent<MenuFreeCoinsManager>();
		menuDifficultyManager = GetComponent<MenuDifficultyManager>();
		menuMissionController = GetComponent<MenuMissionController>();
		missionGUIManager = GetComponent<MissionGUIManager>();
		
		popupIAPManager = GetComponent<PopupIAPManager>();
		messageBoxManager = GetComponent<MessageBoxManager>();
		
		// GameObject.Find returns only active objects and returns null when nothing matches. If
		// any name in this method is missing or inactive, Awake throws at the GetComponent call
		// and the later fields stay unset.
		audioManager = GameObject.Find("Audio Manager").GetComponent<AudioManager>();
		// Stores the reference to AirplaneManager's list rather than a copy of it, so planes read
		// here are the list's own entries.
		airplanePrefs = GameObject.Find("Main Manager").GetComponent<AirplaneManager>().airplanePrefs;
		
		//===========================================================================
		//garage stuff
		//===========================================================================
		panelGarageBottom = GameObject.Find("panelGarageBottom").GetComponent<MenuItemTweener>();
		panelGarageBottomLeft = GameObject.Find("panelGarageBottomLeft").GetComponent<MenuItemTweener>();
		panelGarageBottomRight = GameObject.Find("panelGarageBottomRight").GetComponent<MenuItemTweener>();
		btnGaragePlay = GameObject.Find("btnGaragePlay").GetComponent<UIButton>();
		btnGarageTabPlane = GameObject.Find("btnGarageTabPlane").GetComponent<MenuItemTweenerWithoutAnchor>();
		btnGarageTabShop = GameObject.Find("btnGarageTabShop").GetComponent<MenuItemTweenerWithoutAnchor>();
		btnGarageTabFreeCoins = GameObject.Find("btnGarageTabFreeCoins").GetComponent<MenuItemTweenerWithoutAnchor>();
		panelGarageMoney = GameObject.Find("panelGarageMoney").GetComponent<MenuItemTweener>();
		
		panelGarageTabPlane = GameObject.Find("panelGarageTabPlane").GetComponent<MenuItemTweenerWithoutAnchor>();
		panelGarageTabShop = GameObject.Find("panelGarageTabShop").GetComponent<MenuItemTweenerWithoutAnchor>();
		panelGarageTabFreeCoins = GameObject.Find("panelGarageTabFreeCoins").GetComponent<MenuItemTweenerWithoutAnchor>();
		
		// The same scene objects as the tab tweeners above, fetched a second time for their
		// UIButton components.
		btnGarageTabPlaneBtn = GameObject.Find("btnGarageTabPlane").GetComponent<UIButton>();
		btnGarageTabShopBtn = GameObject.Find("btnGarageTabShop").GetComponent<UIButton>();
		btnGarageTabFreeCoinsBtn = GameObject.Find("btnGarageTabFreeCoins").GetComponent<UIButton>();
		
		lblGarageCoin = GameObject.Find("lblGarageCoin").GetComponent<UILabel>();
		lblGarageGem = GameObject.Find("lblGarageGem").GetComponent<UILabel>();
		bckGarageMoney = GameObject.Find("bckGarageMoney").GetComponent<UISprite>();
		
		//plane panel
		lblPlaneHitPointValue = GameObject.Find("lblPlaneHitPointValue").GetComponent<UILabel>();
		lblPlaneArmorValue = GameObject.Find("lblPlaneArmorValue").GetComponent<UILabel>();
		lblPlaneFuelValue = GameObject.Find("lblPlaneFuelValue").GetComponent<UILabel>();
		lblPlaneManeuverValue = GameObject.Find("lblPlaneManeuverValue").GetComponent<UILabel>();
		lblPlaneDamageValue = GameObject.Find("lblPlaneDamageValue").GetComponent<UILabel>();
		
		// Found by the same names as the sliders below. The transform sets the bar's length and
		// the slider sets its fill.
		transPlaneHitPoint = GameObject.Find("progPlaneHitPoint").transform;
        transPlaneArmor = GameObject.Find("progPlaneArmor").transform;
        transPlaneFuel = GameObject.Find("progPlaneFuel").transform;
        transPlaneManeuver = GameObject.Find("progPlaneManeuver").transform;
        transPlaneDamage = GameObject.Find("progPlaneDamage").transform;
		
		sldPlaneHitPoint = GameObject.Find("progPlaneHitPoint").GetComponent<UISlider>();
		sldPlaneArmor = GameObject.Find("progPlaneArmor").GetComponent<UISlider>();
		sldPlaneFuel = GameObject.Find("progPlaneFuel").GetComponent<UISlider>();
		sldPlaneManeuver = GameObject.Find("progPlaneManeuver").GetComponent<UISlider>();
		sldPlaneDamage = GameObject.Find("progPlaneDamage").GetComponent<UISlider>();
		
		lblPlaneHitPointCoin = GameObject.Find("lblPlaneHitPointCoin").GetComponent<UILabel>();
		lblPlaneArmorCoin = GameObject.Find("lblPlaneArmorCoin").GetComponent<UILabel>();
		lblPlaneFuelCoin = GameObject.Find("lblPlaneFuelCoin").GetComponent<UILabel>();
		lblPlaneManeuverCoin = GameObject.Find("lblPlaneManeuverCoin").GetComponent<UILabel>();
		lblPlaneDamageCoin = GameObject.Find("lblPlaneDamageCoin").GetComponent<UILabel>();
		
		btnPlaneHitPoint = GameObject.Find("btnPlaneHitPoint").GetComponent<UIButton>();
		btnPlaneArmor = GameObject.Find("btnPlaneArmor").GetComponent<UIButton>();
		btnPlaneRepair = GameObject.Find("btnPlaneRepair").GetComponent<UIButton>();
		btnPlaneFuel = GameObject.Find("btnPlaneFuel").GetComponent<UIButton>();
		btnPlaneManeuver = GameObject.Find("btnPlaneManeuver").GetComponent<UIButton>();
		btnPlaneDamage = GameObject.Find("btnPlaneDamage").GetComponent<UIButton>();
		
		imgPlaneHitPointCoin = GameObject.Find("imgPlaneHitPointCoin");
		imgPlaneArmorCoin = GameObject.Find("imgPlaneArmorCoin");
		imgPlaneFuelCoin = GameObject.Find("imgPlaneFuelCoin");
		imgPlaneManeuverCoin = GameObject.Find("imgPlaneManeuverCoin");
		imgPlaneDamageCoin = GameObject.Find("imgPlaneDamageCoin");
		
		panelHighScore = GameObject.Find("panelHighScore").GetComponent<MenuItemTweener>();
		
		lblPlaneName = GameObject.Find("lblPlaneName").GetComponent<UILabel>();
		
		// Held as a GameObject because UpdateLockPanel only toggles it with SetActive.
		panelPlaneLock = GameObject.Find("panelPlaneLock");
		
		// The label object and its UILabel are both cached, since UpdateLockPanel toggles one and
		// writes text to the other.
		lblPlaneLockCoinIAPObj = GameObject.Find("lblPlaneLockCoinIAP");
		lblPlaneLockCoinIAP = lblPlaneLockCoinIAPObj.GetComponent<UILabel>();
		lblPlaneLockCoinObj = GameObject.Find("lblPlaneLockCoin");
		lblPlaneLockCoin = lblPlaneLockCoinObj.GetComponent<UILabel>();
		imgPlaneLockCoin = GameObject.Find("imgPlaneLockCoin");
		
		btnPlaneBuy = GameObject.Find("btnPlaneBuy").GetComponent<UIButton>();
		lblPlaneSwipe = GameObject.Find("lblPlaneSwipe").GetComponent<UILabel>();
		
		//garbage collector sparkles
		sparkles = ((GameObject)(Instantiate (sparklesPrefab, new Vector3(0f, 0f, 0f), Quaternion.identity))).GetComponent<ParticleSystem>();
		// The transform is cached once and passed along with the particle system.
		sparklesTrans = sparkles.transform;
		missionGUIManager.SetSparkles(sparkles, sparklesTrans);
		
		// The missions popup is the scene object named panelPopupMenu, and its close button is
		// btnPopupMenuClose.
		btnMissionsClose = GameObject.Find("btnPopupMenuClose").GetComponent<UIButton>();
		panelMissions = GameObject.Find("panelPopupMenu").GetComponent<MenuPopupTweener>();
		
		panelSocial = GameObject.Find("panelSocial").GetComponent<MenuPopupTweener>();
		
		// A first refresh so the widgets are correct before the first FixedUpdate.
		// UpdatePlanePanel draws nothing here unless the plane tab is already the active garage
		// panel.
		UpdateMoneyGUI();
		UpdatePlanePanel();
		UpdateLockPanel();
		
		missionGUIManager.AddButtonToDisable(btnMissionsClose);
		
		// Tweens a value from 0 to 1 over one second and back again, forever, passing it to
		// UpdateSwipeLabel on each update to pulse the label's alpha. Time scale is read once
		// here: if it is 0.9 or lower at Awake, the tween ignores time scale so it still runs
		// while the game is paused or slowed.
		iTween.ValueTo(gameObject, iTween.Hash("from", 0.0f, "to", 1.0f, "time", 1.0f, 
			"ignoretimescale", Time.timeScale > 0.9f ? false : true, "easetype", iTween.EaseType.easeInOutSine, "looptype", iTween.LoopType.pingPong, 
			"onupdate", "UpdateSwipeLabel"));
    }
    
    //===========================================================================
	//start
	//===========================================================================
    void Start()
    {
    	// The reference was already cached in Awake while the object could still be found. Hiding
    	// it here removes the free coins tab when Globals.isShowingFreeCoins is false.
    	if (!Globals.isShowingFreeCoins)
    		btnGarageTabFreeCoinsBtn.gameObject.SetActive(false);
    		
    	// These are static events, so they hold a delegate to this instance. OnDestroy must remove
    	// both, or a later purchase would call into a destroyed component.
    	TPIAPManager.iapPurchaseNonconsumableSuccessEvent += OnPurchaseNonconsumableSuccess;
    	TPIAPManager.iapPurchaseRestoreEvent += OnPurchaseRestore;
    }
    
    //===========================================================================
	//on destroy
	//===========================================================================
    void OnDestroy()
    {
    	TPIAPManager.iapPurchaseNonconsumableSuccessEvent -= OnPurchaseNonconsumableSuccess;
    	TPIAPManager.iapPurchaseRestoreEvent -= OnPurchaseRestore;
    }
	
	//===========================================================================
	//fixed update
	//===========================================================================
	void FixedUpdate()
	{
		// Polls every fixed step instead of waiting for notifications. Coin changes, a new plane
		// chosen by swiping, or a store price arriving after load therefore show within one
		// physics step. FixedUpdate can run zero or several times per rendered frame.
		UpdatePlanePanel();
		UpdateMoneyGUI();
		UpdateLockPanel();
		
		UpdatePlayButton();
	}
	
	//===========================================================================
	//activate garage menu
	//===========================================================================
	public void ActivateGarageMenu(float delay)
	{
		// Resets the shared animation timer and sets the global delay that the tweeners moved
		// below use as their start delay.
		MenuGlobals.menuAnimationTimer = 0.0f;
		MenuGlobals.menuButtonGlobalDelay = delay;
		
		MenuGlobals.menuState = MenuState.GarageMenu;
		
		// The selected index must be a valid index into airplanePrefs, here and in every handler
		// below.
		AirplanePrefs currentPrefs = airplanePrefs[Globals.selectedPlane.index];
		
		// Store-only planes show the exclusive text instead of the swipe hint. UpdatePlanePanel
		// sets the same text again whenever the selected index changes.
		lblPlaneSwipe.text = currentPrefs.isIAP ? LanguageHelper.GetExclusiveBigText() : LanguageHelper.GetSwipeToSelectText();
		
		panelGarageBottom.MoveIn(false);
		panelGarageBottomLeft.MoveIn(false);
		panelGarageBottomRight.MoveIn(false);
		btnGarageTabPlane.MoveIn();
		btnGarageTabShop.MoveIn();
		btnGarageTabFreeCoins.MoveIn();
		panelGarageMoney.MoveIn(false);
		
		// The plane tab is always the first tab shown, so its button starts disabled.
		btnGarageTabPlaneBtn.isEnabled = false;
		btnGarageTabShopBtn.isEnabled = true;
		btnGarageTabFreeCoinsBtn.isEnabled = true;
		// Does nothing if the plane tab is already active. Otherwise it moves out any current tab
		// and moves the plane tab in.
		ActivateGaragePanel(GaragePanel.Plane, delay);
	}
	
	//===========================================================================
	//deactivate garage menu
	//===========================================================================
	public void DeactivateGarageMenu(float delay)
	{
		// Mirrors ActivateGarageMenu with MoveOut calls.
		MenuGlobals.menuAnimationTimer = 0.0f;
		MenuGlobals.menuButtonGlobalDelay = delay;
		
		panelGarageBottom.MoveOut(false);
		panelGarageBottomLeft.MoveOut(false);
		panelGarageBottomRight.MoveOut(false);
		btnGarageTabPlane.MoveOut();
		btnGarageTabShop.MoveOut();
		btnGarageTabFreeCoins.MoveOut();
		panelGarageMoney.MoveOut(false);
		// Passing None moves out whatever tab is active and moves nothing in, leaving
		// activeGaragePanel as None.
		ActivateGaragePanel(GaragePanel.None, delay);
	}
	
	//===========================================================================
	//activate missions
	//===========================================================================
	void ActivateMissionsMenu(float delay)
	{
		// Missions are refreshed before the popup is shown, completed ones are handled with a 1.0
		// argument, and the mission state is saved last so the changes persist.
		MenuGlobals.menuAnimationTimer = 0.0f;
		MenuGlobals.menuButtonGlobalDelay = delay;
		
		missionGUIManager.UpdateActiveMissions();
		
		// Shared flag that records the popup as open. DeactivateMissionsMenu clears it.
		MenuGlobals.isPanelPopupMenuActive = true;
		
		// The panel object is activated before MoveIn so the tween acts on a live object.
		// DeactivateMissionsMenu only tweens it out and does not deactivate it.
		panelMissions.gameObject.SetActive(true);
		panelMissions.MoveIn(false);
		missionGUIManager.HandleCompletedMissions(1.0f, false);
		
		SaveManager.SaveActiveMissions();
    }
	
	//===========================================================================
	//deactivate missions
	//===========================================================================
	void DeactivateMissionsMenu(float delay)
	{
		MenuGlobals.menuAnimationTimer = 0.0f;
		MenuGlobals.menuButtonGlobalDelay = delay;
		
		MenuGlobals.isPanelPopupMenuActive = false;
		
		// Both popup close paths reset this shared timer to zero.
		MenuGlobals.menuGarbageCollectorTimer = 0.0f;
		
		panelMissions.MoveOut(false);
    }
	
	//===========================================================================
	//activate social
	//===========================================================================
	void ActivateSocialMenu(float delay)
	{
		MenuGlobals.menuAnimationTimer = 0.0f;
		MenuGlobals.menuButtonGlobalDelay = delay;
		
		// Shared flag that records the social popup as open. DeactivateSocialMenu clears it.
		MenuGlobals.isPanelSocialActive = true;
		
		panelSocial.gameObject.SetActive(true);
		panelSocial.MoveIn(false);
    }
	
	//===========================================================================
	//deactivate social
	//===========================================================================
	void DeactivateSocialMenu(float delay)
	{
		MenuGlobals.menuAnimationTimer = 0.0f;
		MenuGlobals.menuButtonGlobalDelay = delay;
		
		MenuGlobals.isPanelSocialActive = false;
		
		MenuGlobals.menuGarbageCollectorTimer = 0.0f;
		
		panelSocial.MoveOut(false);
    }
	
	//===========================================================================
	//clicked difficulty back
	//===========================================================================
	public void OnDifficultyBackClicked()
	{
		// Every click handler begins with this guard, so clicks are dropped while menuButtonMode
		// is anything other than Ready.
		if (MenuGlobals.menuButtonMode != MenuButtonMode.Ready)
			return;
		
		// The high score panel only takes part once localMaxScore is above 10. A score of exactly
		// 10 leaves it untouched.
		if (Globals.playerStats.localMaxScore > 10)
  		{
    		// Set just before this MoveIn. ActivateGarageMenu then overwrites
    		// menuButtonGlobalDelay.
    		MenuGlobals.menuButtonGlobalDelay = 0.3f;     
    		panelHighScore.MoveIn(false);
  		}
		
		// The difficulty menu leaves with no delay. The garage is brought in after
		// menuButtonMoveOutTime so it arrives once the difficulty menu has moved out.
		menuDifficultyManager.DeactivateDifficultyMenu(0.0f);
		ActivateGarageMenu (MenuGlobals.menuButtonMoveOutTime);
	}

	//===========================================================================
	//clicked garage play
	//===========================================================================
	public void OnGaragePlayClicked()
	{
		if (MenuGlobals.menuButtonMode != MenuButtonMode.Ready)
			return;
			
		// Same high score rule as the back button, but the panel moves out here.
		if (Globals.playerStats.localMaxScore > 10)
  		{
    		MenuGlobals.menuButtonGlobalDelay = 0.3f;     
    		panelHighScore.MoveOut(false);
  		}
		
		// The reverse of OnDifficultyBackClicked: the garage leaves at once and the difficulty
		// menu enters after the move-out time.
		DeactivateGarageMenu (0.0f);
		
		//activate difficulty
		menuDifficultyManager.ActivateDifficultyMenu(MenuGlobals.menuButtonMoveOutTime);
			
		//load selected plane stats
		Globals.selectedPlane.maxHealth = airplanePrefs[Globals.selectedPlane.index].startHitPoint;
		// Copies the chosen plane's stats into Globals.selectedPlane for the run. The start values
		// are the levels bought so far, while the max fields are only upgrade caps. currentArmor
		// is copied too, so armor not yet repaired carries into the next run.
		Globals.selectedPlane.currentArmor = airplanePrefs[Globals.selectedPlane.index].currentArmor;
		Globals.selectedPlane.maxArmor = airplanePrefs[Globals.selectedPlane.index].startArmor;
		Globals.selectedPlane.maxFuel = airplanePrefs[Globals.selectedPlane.index].startFuel;
		Globals.selectedPlane.maneuverability = airplanePrefs[Globals.selectedPlane.index].startManeuver;
		Globals.selectedPlane.planeDamage = airplanePrefs[Globals.selectedPlane.index].startDamage;
		Globals.selectedPlane.initialSpeed = airplanePrefs[Globals.selectedPlane.index].initialSpeed;
		// Reset is called after all the stats above have been assigned.
		Globals.selectedPlane.Reset();

		MenuGlobals.activeGaragePanel = GaragePanel.None;
		
		// Active missions, the selected plane index and all game data are saved before play
		// begins.
		SaveManager.SaveActiveMissions();

		SaveManager.SaveSelectedPlaneIndex();
		SaveManager.SaveAllGameData();
	}
	
	//===========================================================================
	//clicked garage store
	//===========================================================================
	public void OnGarageStoreClicked()
	{
		if (MenuGlobals.menuButtonMode != MenuButtonMode.Ready)
			return;
			
		// The transparent background is raised first, and the store menu opens with no delay.
		menuManager.ActivateTransparentBackground();
		menuStoreManager.ActivateStoreMenu(0.0f);
	}
	
	//===========================================================================
	//clicked garage store close
	//===========================================================================
	public void OnGarageStoreCloseClicked()
	{
		if (MenuGlobals.menuButtonMode != MenuButtonMode.Ready)
			return;
			
		menuManager.DeactivateTransparentBackground();
		menuStoreManager.DeactivateStoreMenu(0.0f);
	}
	
	//===========================================================================
	//clicked garage plane
	//===========================================================================
	public void OnGaragePlaneClicked()
	{
		if (MenuGlobals.menuButtonMode != MenuButtonMode.Ready)
			return;
			
		// The same enable pattern as ActivateGarageMenu: the plane tab's button is off and the
		// other two are on.
		btnGarageTabPlaneBtn.isEnabled = false;
		btnGarageTabShopBtn.isEnabled = true;
		btnGarageTabFreeCoinsBtn.isEnabled = true;
		
		ActivateGaragePanel(GaragePanel.Plane, 0.0f);
	}
	
	//===========================================================================
	//clicked garage shop
	//===========================================================================
	public void OnGarageShopClicked()
	{
		if (MenuGlobals.menuButtonMode != MenuButtonMode.Ready)
			return;
			
		btnGarageTabPlaneBtn.isEnabled = true;
		btnGarageTabShopBtn.isEnabled = false;
		btnGarageTabFreeCoinsBtn.isEnabled = true;
		
		//reset labels
		menuStoreManager.ResetLabels();
		// Store labels are reset before the shop tab moves in.
		ActivateGaragePanel(GaragePanel.Shop, 0.0f);
	}
	
	//===========================================================================
	//clicked garage free coins
	//===========================================================================
	public void OnGarageFreeCoinsClicked()
	{
		if (MenuGlobals.menuButtonMode != MenuButtonMode.Ready)
			return;
			
		btnGarageTabPlaneBtn.isEnabled = true;
		btnGarageTabShopBtn.isEnabled = true;
		btnGarageTabFreeCoinsBtn.isEnabled = false;
		
		// Checks for an internet connection before the free coins tab is shown.
		menuFreeCoinsManager.CheckForInternet();
		ActivateGaragePanel(GaragePanel.FreeCoins, 0.0f);
	}
	
	//===========================================================================
	//clicked missions
	//===========================================================================
	public void OnGarageMissionsClicked()
	{
		if (MenuGlobals.menuButtonMode != MenuButtonMode.Ready)
			return;
			
		menuManager.ActivateTransparentBackground();
		ActivateMissionsMenu(0.0f);
	}
	
	//===========================================================================
	//clicked missions close
	//===========================================================================
	public void OnGarageMissionsCloseClicked()
	{
		if (MenuGlobals.menuButtonMode != MenuButtonMode.Ready)
			return;
			
		menuManager.DeactivateTransparentBackground();
		DeactivateMissionsMenu(0.0f);
	}
	
	//===========================================================================
	//clicked social
	//===========================================================================
	public void OnGarageSocialClicked()
	{
		if (MenuGlobals.menuButtonMode != MenuButtonMode.Ready)
			return;
			
		menuManager.ActivateTransparentBackground();
		ActivateSocialMenu(0.0f);
	}
	
	//===========================================================================
	//clicked social close
	//===========================================================================
	public void OnGarageSocialCloseClicked()
	{
		if (MenuGlobals.menuButtonMode != MenuButtonMode.Ready)
			return;
			
		menuManager.DeactivateTransparentBackground();
		DeactivateSocialMenu(0.0f);
	}
	
	//===========================================================================
	//clicked plane hit point
	//===========================================================================
	public void OnGaragePlaneHitPointClicked()
	{
		if (MenuGlobals.menuButtonMode != MenuButtonMode.Ready)
			return;
	
		// Every stat upgrade follows the same steps. The cost comes from the current level and the
		// cap. If coins suffice, the spend is reported to the mission controller, the coins are
		// deducted, the stat rises by 10, and the plane and player stats are saved. Otherwise the
		// coin popup is shown.
		AirplanePrefs curPrefs = airplanePrefs[Globals.selectedPlane.index];
		int currentValue = Utility.CalculateUpgradeCost(curPrefs.startHitPoint, curPrefs.maxHitPoint);
				
		// Uses >=, so an exact balance is enough. With 500 coins and a cost of 500, the purchase
		// goes through and leaves 0.
		if (Globals.playerStats.totalCoins >= currentValue)
		{
			menuMissionController.HandleCoinsSpent (currentValue);
			//decrease total coins and save player stats
			Globals.playerStats.totalCoins -= currentValue;
			audioManager.BuyPlay();
			
			// There is no cap check here. UpdatePlanePanelRightPart disables this button once
			// startHitPoint reaches maxHitPoint, and disables it for locked planes.
			curPrefs.startHitPoint += 10;
			
			SaveManager.SavePlaneStats(Globals.selectedPlane.index);
			SaveManager.SavePlayerStats();
		}
		else
		{
			// Passes the cost along with this GameObject, the component name and this handler's
			// name.
			popupIAPManager.HandleCoinPopup(currentValue, gameObject, "MenuGarageManager", "OnGaragePlaneHitPointClicked");
		}
	}
	
	//===========================================================================
	//clicked plane armor
	//===========================================================================
	public void OnGaragePlaneArmorClicked()
	{
		if (MenuGlobals.menuButtonMode != MenuButtonMode.Ready)
			return;
			
		AirplanePrefs curPrefs = airplanePrefs[Globals.selectedPlane.index];
		int currentValue = Utility.CalculateUpgradeCost(curPrefs.startArmor, curPrefs.maxArmor);
		
		if (Globals.playerStats.totalCoins >= currentValue)
		{
			menuMissionController.HandleCoinsSpent (currentValue);
			//decrease total coins and save player stats
			Globals.playerStats.totalCoins -= currentValue;
			audioManager.BuyPlay();
			
			// Raises the armor level and the current armor together. This button is only active
			// when currentArmor is not below startArmor, so an undamaged plane stays fully
			// repaired. Example: 120/120 becomes 130/130.
			curPrefs.startArmor += 10;
			curPrefs.currentArmor += 10;
				
			SaveManager.SavePlaneStats(Globals.selectedPlane.index);
			SaveManager.SavePlayerStats();
		}
		else
		{
			popupIAPManager.HandleCoinPopup(currentValue, gameObject, "MenuGarageManager", "OnGaragePlaneArmorClicked");
		}
	}
	
	//===========================================================================
	//clicked plane repair
	//===========================================================================
	public void OnGaragePlaneRepairClicked()
	{
		if (MenuGlobals.menuButtonMode != MenuButtonMode.Ready)
			return;
		
		AirplanePrefs curPrefs = airplanePrefs[Globals.selectedPlane.index];
		// The repair price comes from the gap between current armor and the bought armor level.
		// The repair button is only shown when currentArmor is below startArmor.
		int currentValue = Utility.CalculateRepairCost(curPrefs.currentArmor, curPrefs.startArmor);
		
		if (Globals.playerStats.totalCoins >= currentValue)
		{
			// The repair is reported to the mission controller before the coin spend.
			menuMissionController.HandleRepair();
			
			menuMissionController.HandleCoinsSpent (currentValue);
			//decrease total coins and save player stats
			Globals.playerStats.totalCoins -= currentValue;
			audioManager.RepairPlay();
			
			// Restores armor to the bought level, not to the cap.
			curPrefs.currentArmor = curPrefs.startArmor;
				
			SaveManager.SavePlaneStats(Globals.selectedPlane.index);
			SaveManager.SavePlayerStats();
		}
		else
		{
			popupIAPManager.HandleCoinPopup(currentValue, gameObject, "MenuGarageManager", "OnGaragePlaneRepairClicked");
		}
	}
	
	//===========================================================================
	//clicked plane fuel
	//===========================================================================
	public void OnGaragePlaneFuelClicked()
	{
		if (MenuGlobals.menuButtonMode != MenuButtonMode.Ready)
			return;
			
		AirplanePrefs curPrefs = airplanePrefs[Globals.selectedPlane.index];
		// Same flow as the hit point upgrade, using the fuel level and cap.
		int currentValue = Utility.CalculateUpgradeCost(curPrefs.startFuel, curPrefs.maxFuel);
		
		if (Globals.playerStats.totalCoins >= currentValue)
		{
			menuMissionController.HandleCoinsSpent (currentValue);
			//decrease total coins and save player stats
			Globals.playerStats.totalCoins -= currentValue;
			audioManager.BuyPlay();
			
			curPrefs.startFuel += 10;
				
			SaveManager.SavePlaneStats(Globals.selectedPlane.index);
			SaveManager.SavePlayerStats();
		}
		else
		{
			popupIAPManager.HandleCoinPopup(currentValue, gameObject, "MenuGarageManager", "OnGaragePlaneFuelClicked");
		}
	}
	
	//===========================================================================
	//clicked plane manueverability
	//===========================================================================
	public void OnGaragePlaneManeuverClicked()
	{
		if (MenuGlobals.menuButtonMode != MenuButtonMode.Ready)
			return;
			
		AirplanePrefs curPrefs = airplanePrefs[Globals.selectedPlane.index];
		// Same flow as the hit point upgrade, using the maneuver level and cap.
		int currentValue = Utility.CalculateUpgradeCost(curPrefs.startManeuver, curPrefs.maxManeuver);
		
		if (Globals.playerStats.totalCoins >= currentValue)
		{			
			menuMissionController.HandleCoinsSpent (currentValue);
			//decrease total coins and save player stats
			Globals.playerStats.totalCoins -= currentValue;
			audioManager.BuyPlay();
			
			curPrefs.startManeuver += 10;
				
			SaveManager.SavePlaneStats(Globals.selectedPlane.index);
			SaveManager.SavePlayerStats();
		}
		else
		{
			popupIAPManager.HandleCoinPopup(currentValue, gameObject, "MenuGarageManager", "OnGaragePlaneManeuverClicked");
		}
	}
	
	//===========================================================================
	//clicked plane damage
	//===========================================================================
	public void OnGaragePlaneDamageClicked()
	{
		if (MenuGlobals.menuButtonMode != MenuButtonMode.Ready)
			return;
			
		AirplanePrefs curPrefs = airplanePrefs[Globals.selectedPlane.index];
		// Same flow as the hit point upgrade, using the damage level and cap.
		int currentValue = Utility.CalculateUpgradeCost(curPrefs.startDamage, curPrefs.maxDamage);
		
		if (Globals.playerStats.totalCoins >= currentValue)
		{
			menuMissionController.HandleCoinsSpent (currentValue);
			//decrease total coins and save player stats
			Globals.playerStats.totalCoins -= currentValue;
			audioManager.BuyPlay();
			
			curPrefs.startDamage += 10;
				
			SaveManager.SavePlaneStats(Globals.selectedPlane.index);
			SaveManager.SavePlayerStats();
		}
		else
		{
			popupIAPManager.HandleCoinPopup(currentValue, gameObject, "MenuGarageManager", "OnGaragePlaneDamageClicked");
		}
	}
	
	//===========================================================================
	//clicked plane buy
	//===========================================================================
	public void OnGaragePlaneBuyClicked()
	{
		if (MenuGlobals.menuButtonMode != MenuButtonMode.Ready)
			return;
			
		AirplanePrefs curPrefs = airplanePrefs[Globals.selectedPlane.index];
		
		// Store planes are matched against the three configured IAP indexes. A matching plane
		// starts a store purchase and shows a please wait box. The unlock happens later in
		// OnPurchaseNonconsumableSuccess. An IAP plane whose index matches none of the three does
		// nothing.
		if (curPrefs.isIAP)
		{
			if (Globals.selectedPlane.index == MenuGlobals.iap_Plane1_Index)
			{
				TPIAPManager.PurchaseNonconsumableProduct(TPIAPManager.plane1Str);
				// Info box with the OK button and closing turned off.
				// OnPurchaseNonconsumableSuccess later edits this same box into the success
				// message and turns them on.
				messageBoxManager.MoveIn(MessageBoxType.Info, LanguageHelper.GetPleaseWaitText(), LanguageHelper.GetMessageBoxOKText(), false, false, false);
			}
			else if (Globals.selectedPlane.index == MenuGlobals.iap_Plane2_Index)
			{
				TPIAPManager.PurchaseNonconsumableProduct(TPIAPManager.plane2Str);
				messageBoxManager.MoveIn(MessageBoxType.Info, LanguageHelper.GetPleaseWaitText(), LanguageHelper.GetMessageBoxOKText(), false, false, false);
			}
			else if (Globals.selectedPlane.index == MenuGlobals.iap_Plane3_Index)
			{
				TPIAPManager.PurchaseNonconsumableProduct(TPIAPManager.plane3Str);
				messageBoxManager.MoveIn(MessageBoxType.Info, LanguageHelper.GetPleaseWaitText(), LanguageHelper.GetMessageBoxOKText(), false, false, false);
			}
		}
		else
		{			
			// Takes no arguments. UpdateLockPanel shows the same call's result as the coin price,
			// so the shown price and the charged price agree.
			int currentValue = Utility.CalculatePlaneCost();
			
			if (Globals.playerStats.totalCoins >= currentValue)
			{
				menuMissionController.HandleCoinsSpent (currentValue);
				//decrease total coins and save player stats
				Globals.playerStats.totalCoins -= currentValue;
				audioManager.BuyPlay();
				
				// Unlocking is enough to make the plane playable. UpdateLockPanel hides the lock
				// panel and UpdatePlayButton enables play on the next fixed step.
				curPrefs.isLocked = false;

				SaveManager.SavePlaneStats(Globals.selectedPlane.index);
				SaveManager.SavePlayerStats();
			}
			else //not enough coins
			{
				popupIAPManager.HandleCoinPopup(currentValue, gameObject, "MenuGarageManager", "OnGaragePlaneBuyClicked");
			}
		}
	}
	
	//===========================================================================
	//update swipe label
	//===========================================================================
	private void UpdateSwipeLabel(float val)
	{
		// The tween passes val between 0 and 1, so the label fades in and out each second. The
		// label is fully transparent outside the garage menu or when another tab is active.
		Color col = lblPlaneSwipe.color;
		
		if (MenuGlobals.menuState == MenuState.GarageMenu && MenuGlobals.activeGaragePanel == GaragePanel.Plane)
			col.a = val;
		else
			col.a = 0.0f;
		
		lblPlaneSwipe.color = col;
	}
	
	//===========================================================================
	//update lock panel
	//===========================================================================
	private void UpdateLockPanel()
	{
		// The activeSelf and isEnabled checks throughout mean SetActive and the enable setters are
		// only called on a change, not on every fixed step. An unlocked plane only hides the
		// panel; all other work is for locked planes.
		if (!airplanePrefs[Globals.selectedPlane.index].isLocked && panelPlaneLock.activeSelf)
			panelPlaneLock.SetActive(false);
		else if (airplanePrefs[Globals.selectedPlane.index].isLocked) //is locked
		{
			if (!panelPlaneLock.activeSelf)
				panelPlaneLock.SetActive(true);
			
			// Store planes show the store price label and hide the coin icon and coin price.
			if (airplanePrefs[Globals.selectedPlane.index].isIAP) //is iap
			{
				if (imgPlaneLockCoin.activeSelf)
					imgPlaneLockCoin.SetActive(false);
				if (lblPlaneLockCoinObj.activeSelf)
					lblPlaneLockCoinObj.SetActive(false);
				if (!lblPlaneLockCoinIAPObj.activeSelf)
					lblPlaneLockCoinIAPObj.SetActive(true);
				
				// Each IAP plane shows its store price and enables Buy only while TPIAPManager
				// reports the product as available. Otherwise Buy is disabled and the label reads
				// N/A.
				if (Globals.selectedPlane.index == MenuGlobals.iap_Plane1_Index) //plane1
				{
					if (TPIAPManager.plane1IsAvailable)
					{
						lblPlaneLockCoinIAP.text = TPIAPManager.plane1Price;
						if (!btnPlaneBuy.isEnabled)
							btnPlaneBuy.isEnabled = true;
					}
					else
					{
						if (btnPlaneBuy.isEnabled)
							btnPlaneBuy.isEnabled = false;
							
						lblPlaneLockCoinIAP.text = "N/A";
					}
				}
				else if (Globals.selectedPlane.index == MenuGlobals.iap_Plane2_Index) //plane2
				{
					if (TPIAPManager.plane2IsAvailable)
					{
						lblPlaneLockCoinIAP.text = TPIAPManager.plane2Price;
						if (!btnPlaneBuy.isEnabled)
							btnPlaneBuy.isEnabled = true;
					}
					else
					{
						if (btnPlaneBuy.isEnabled)
							btnPlaneBuy.isEnabled = false;
						
						lblPlaneLockCoinIAP.text = "N/A";
					}
				}
				else if (Globals.selectedPlane.index == MenuGlobals.iap_Plane3_Index) //plane3
				{
					if (TPIAPManager.plane3IsAvailable)
					{
						lblPlaneLockCoinIAP.text = TPIAPManager.plane3Price;
						if (!btnPlaneBuy.isEnabled)
							btnPlaneBuy.isEnabled = true;
					}
					else
					{
						if (btnPlaneBuy.isEnabled)
							btnPlaneBuy.isEnabled = false;
							
						lblPlaneLockCoinIAP.text = "N/A";
					}
				}
			}
			else //not iap
			{
				// Coin planes show the coin icon and coin price, and Buy is always enabled.
				if (!imgPlaneLockCoin.activeSelf)
					imgPlaneLockCoin.SetActive(true);
				if (!btnPlaneBuy.isEnabled)
					btnPlaneBuy.isEnabled = true;
				if (!lblPlaneLockCoinObj.activeSelf)
					lblPlaneLockCoinObj.SetActive(true);
				if (lblPlaneLockCoinIAPObj.activeSelf)
					lblPlaneLockCoinIAPObj.SetActive(false);
					
				// The format puts in group separators and always shows at least one digit.
				// Example: 12500 becomes 12,500 and 0 becomes 0, with the separator taken from the
				// current culture.
				lblPlaneLockCoin.text = string.Format("{0:#,###0}", Utility.CalculatePlaneCost());
			}
		}
	}

	//===========================================================================
	//update play button
	//===========================================================================
	void UpdatePlayButton()
	{
		// Play is enabled only when the menu manager allows plane selection and the selected plane
		// is unlocked.
		bool planeIsSelectable = menuManager.planeSelectionAvailable && !airplanePrefs[Globals.selectedPlane.index].isLocked;
		if (planeIsSelectable && !btnGaragePlay.isEnabled)
			btnGaragePlay.isEnabled = true;
		else if (!planeIsSelectable && btnGaragePlay.isEnabled)
			btnGaragePlay.isEnabled = false;
	}
	
	//===========================================================================
	//update money gui
	//===========================================================================
	void UpdateMoneyGUI()
	{
		lblGarageCoin.text = string.Format("{0:#,###0}", Globals.playerStats.totalCoins);
		lblGarageGem.text = string.Format("{0:#,###0}", Globals.playerStats.totalGems);
		
		// Takes the larger of the two counters. Every digit past three widens the background by
		// 16. Example: 12500 coins and 80 gems gives 5 digits, so 2 extra, and a width of 220 + 32
		// = 252. A value of 999 keeps the width at 220.
		int longer = Globals.playerStats.totalCoins > Globals.playerStats.totalGems ? Globals.playerStats.totalCoins : Globals.playerStats.totalGems;
		int extraDigits = Mathf.Max(0, longer.ToString().Length - 3);
		
		bckGarageMoney.width = 220 + (extraDigits * 16);
	}
	
	//===========================================================================
	//update plane panel
	//===========================================================================
	void UpdatePlanePanel()
	{
		// The plane tab's widgets are only redrawn while that tab is the active garage panel.
		if (MenuGlobals.activeGaragePanel != GaragePanel.Plane) return;
		
		AirplanePrefs curPrefs = airplanePrefs[Globals.selectedPlane.index];
		
		// The name is only written while the menu state is the garage.
		if (MenuGlobals.menuState == MenuState.GarageMenu)
			lblPlaneName.text = curPrefs.planeName;
			
		// The swipe text is only reset when the selection changes, which saves a language lookup
		// on every step.
		if (Globals.selectedPlane.index != oldSelectedPlaneIndex)
		{			
			lblPlaneSwipe.text = curPrefs.isIAP ? LanguageHelper.GetExclusiveBigText() : LanguageHelper.GetSwipeToSelectText();
			oldSelectedPlaneIndex = Globals.selectedPlane.index;
		}
		
		// Bar length follows the cap and fill follows the level. Example: a cap of 440 gives scale
		// 0.85 * 440 / 550 = 0.68, and a level of 220 gives a fill of 0.5.
		transPlaneHitPoint.localScale = new Vector3(maxBarScale * curPrefs.maxHitPoint / maxBarValue, transPlaneHitPoint.localScale.y, transPlaneHitPoint.localScale.z);
		sldPlaneHitPoint.value = (float) curPrefs.startHitPoint / (float) curPrefs.maxHitPoint;
		lblPlaneHitPointValue.text = string.Format("{0:#,###0}", curPrefs.startHitPoint);
        
		transPlaneArmor.localScale = new Vector3(maxBarScale * curPrefs.maxArmor / maxBarValue, transPlaneArmor.localScale.y, transPlaneArmor.localScale.z);
		// Armor fill and text use currentArmor, not startArmor, so damage not yet repaired shows
		// as a shorter fill.
		sldPlaneArmor.value = (float) curPrefs.currentArmor / (float) curPrefs.maxArmor;
		lblPlaneArmorValue.text = string.Format("{0:#,###0}", curPrefs.currentArmor);
        
		transPlaneFuel.localScale = new Vector3(maxBarScale * curPrefs.maxFuel / maxBarValue, transPlaneFuel.localScale.y, transPlaneFuel.localScale.z);
		sldPlaneFuel.value = (float) curPrefs.startFuel / (float) curPrefs.maxFuel;
		lblPlaneFuelValue.text = string.Format("{0:#,###0}", curPrefs.startFuel);
        
		transPlaneManeuver.localScale = new Vector3(maxBarScale * curPrefs.maxManeuver / maxBarValue, transPlaneManeuver.localScale.y, transPlaneManeuver.localScale.z);
		sldPlaneManeuver.value = (float) curPrefs.startManeuver / (float) curPrefs.maxManeuver;
		lblPlaneManeuverValue.text = string.Format("{0:#,###0}", curPrefs.startManeuver);
        
		transPlaneDamage.localScale = new Vector3(maxBarScale * curPrefs.maxDamage / maxBarValue, transPlaneDamage.localScale.y, transPlaneDamage.localScale.z);
		sldPlaneDamage.value = (float) curPrefs.startDamage / (float) curPrefs.maxDamage;
		lblPlaneDamageValue.text = string.Format("{0:#,###0}", curPrefs.startDamage);
        
		// The buttons and costs are redrawn from the same prefs on the same step.
		UpdatePlanePanelRightPart(curPrefs);
	}

    //===========================================================================
    //update plane panel right part
    //===========================================================================	
	void UpdatePlanePanelRightPart(AirplanePrefs prefs)
	{
        // An upgrade row is live only while the level is below its cap and the plane is unlocked.
        // Otherwise the button is disabled and its cost icon and label are hidden.
        if (prefs.startHitPoint < prefs.maxHitPoint && !prefs.isLocked) //show
        {
            if (!btnPlaneHitPoint.isEnabled)
				btnPlaneHitPoint.isEnabled = true;
			if (!imgPlaneHitPointCoin.activeSelf)
				imgPlaneHitPointCoin.SetActive(true);
			if (!lblPlaneHitPointCoin.gameObject.activeSelf)
				lblPlaneHitPointCoin.gameObject.SetActive(true);
			
            lblPlaneHitPointCoin.text = string.Format("{0:#,###0}", Utility.CalculateUpgradeCost(prefs.startHitPoint, prefs.maxHitPoint));
        }
        else //hide
        {
            if (btnPlaneHitPoint.isEnabled)
				btnPlaneHitPoint.isEnabled = false;
			if (imgPlaneHitPointCoin.activeSelf)
				imgPlaneHitPointCoin.SetActive(false);
			if (lblPlaneHitPointCoin.gameObject.activeSelf)
				lblPlaneHitPointCoin.gameObject.SetActive(false);
        }
        
        //armor/repair
        if (prefs.currentArmor < prefs.startArmor) //repair stuff
        {
        	// Damaged armor swaps the upgrade button for Repair and shows the repair cost. This
        	// branch has no lock check, so a damaged locked plane still shows Repair.
        	if (btnPlaneArmor.gameObject.activeSelf)
				btnPlaneArmor.gameObject.SetActive(false);
        	if (!btnPlaneRepair.gameObject.activeSelf)
				btnPlaneRepair.gameObject.SetActive(true);
				
			if (!imgPlaneArmorCoin.activeSelf)
				imgPlaneArmorCoin.SetActive(true);
			if (!lblPlaneArmorCoin.gameObject.activeSelf)
				lblPlaneArmorCoin.gameObject.SetActive(true);
				
			lblPlaneArmorCoin.text = string.Format("{0:#,###0}", Utility.CalculateRepairCost(prefs.currentArmor, prefs.startArmor));
        }
        else //armor stuff
        {
        	// Undamaged armor shows the upgrade button, which then follows the same cap and lock
        	// rule as the other rows.
        	if (!btnPlaneArmor.gameObject.activeSelf)
				btnPlaneArmor.gameObject.SetActive(true);
        	if (btnPlaneRepair.gameObject.activeSelf)
				btnPlaneRepair.gameObject.SetActive(false);
        	
			if (prefs.startArmor < prefs.maxArmor && !prefs.isLocked) //armor stuff
			{
				if (!btnPlaneArmor.isEnabled)
					btnPlaneArmor.isEnabled = true;
				if (!imgPlaneArmorCoin.activeSelf)
					imgPlaneArmorCoin.SetActive(true);
				if (!lblPlaneArmorCoin.gameObject.activeSelf)
					lblPlaneArmorCoin.gameObject.SetActive(true);
					
				lblPlaneArmorCoin.text = string.Format("{0:#,###0}", Utility.CalculateUpgradeCost(prefs.startArmor, prefs.maxArmor));
			}
			else //deactivate
			{
				if (btnPlaneArmor.isEnabled)
					btnPlaneArmor.isEnabled = false;
				if (imgPlaneArmorCoin.activeSelf)
					imgPlaneArmorCoin.SetActive(false);
				if (lblPlaneArmorCoin.gameObject.activeSelf)
					lblPlaneArmorCoin.gameObject.SetActive(false);
			}
        }
        
        //fuel
        if (prefs.startFuel < prefs.maxFuel && !prefs.isLocked) //show
        {
			// Same show or hide rule, for fuel.
			if (!btnPlaneFuel.isEnabled)
				btnPlaneFuel.isEnabled = true;
			if (!imgPlaneFuelCoin.activeSelf)
				imgPlaneFuelCoin.SetActive(true);
			if (!lblPlaneFuelCoin.gameObject.activeSelf)
				lblPlaneFuelCoin.gameObject.SetActive(true);
			
            lblPlaneFuelCoin.text = string.Format("{0:#,###0}", Utility.CalculateUpgradeCost(prefs.startFuel, prefs.maxFuel));
        }
        else //hide
        {
            if (btnPlaneFuel.isEnabled)
				btnPlaneFuel.isEnabled = false;
			if (imgPlaneFuelCoin.activeSelf)
				imgPlaneFuelCoin.SetActive(false);
			if (lblPlaneFuelCoin.gameObject.activeSelf)
				lblPlaneFuelCoin.gameObject.SetActive(false);
        }
        
        //maneuver
        if (prefs.startManeuver < prefs.maxManeuver && !prefs.isLocked) //show
        {
			// Same show or hide rule, for maneuverability.
			if (!btnPlaneManeuver.isEnabled)
				btnPlaneManeuver.isEnabled = true;
			if (!imgPlaneManeuverCoin.activeSelf)
				imgPlaneManeuverCoin.SetActive(true);
			if (!lblPlaneManeuverCoin.gameObject.activeSelf)
				lblPlaneManeuverCoin.gameObject.SetActive(true);
			
            lblPlaneManeuverCoin.text = string.Format("{0:#,###0}", Utility.CalculateUpgradeCost(prefs.startManeuver, prefs.maxManeuver));
        }
        else //hide
        {
            if (btnPlaneManeuver.isEnabled)
				btnPlaneManeuver.isEnabled = false;
			if (imgPlaneManeuverCoin.activeSelf)
				imgPlaneManeuverCoin.SetActive(false);
			if (lblPlaneManeuverCoin.gameObject.activeSelf)
				lblPlaneManeuverCoin.gameObject.SetActive(false);
        }
        
        //damage
        if (prefs.startDamage < prefs.maxDamage && !prefs.isLocked) //show
        {
			// Same show or hide rule, for damage.
			if (!btnPlaneDamage.isEnabled)
				btnPlaneDamage.isEnabled = true;
			if (!imgPlaneDamageCoin.activeSelf)
				imgPlaneDamageCoin.SetActive(true);
			if (!lblPlaneDamageCoin.gameObject.activeSelf)
				lblPlaneDamageCoin.gameObject.SetActive(true);
			
            lblPlaneDamageCoin.text = string.Format("{0:#,###0}", Utility.CalculateUpgradeCost(prefs.startDamage, prefs.maxDamage));
        }
        else //hide
        {
            if (btnPlaneDamage.isEnabled)
				btnPlaneDamage.isEnabled = false;
			if (imgPlaneDamageCoin.activeSelf)
				imgPlaneDamageCoin.SetActive(false);
			if (lblPlaneDamageCoin.gameObject.activeSelf)
				lblPlaneDamageCoin.gameObject.SetActive(false);
        }
	}
		
	//===========================================================================
	//activate garage panel
	//===========================================================================
	void ActivateGaragePanel(GaragePanel garagePanel, float delay)
	{
		// Asking for the panel that is already active changes nothing, including the delay and
		// animation timer.
		if (MenuGlobals.activeGaragePanel == garagePanel) return;
		
  		// Base delay. It is raised below when an old panel has to leave first.
  		MenuGlobals.menuButtonGlobalDelay = delay;
		
		//move out previous panel
		switch(MenuGlobals.activeGaragePanel)
		{
			case GaragePanel.Shop: panelGarageTabShop.MoveOut(); break;
			case GaragePanel.Plane: panelGarageTabPlane.MoveOut(); break;
			case GaragePanel.FreeCoins: panelGarageTabFreeCoins.MoveOut(); break;
			default: break;
		}
		
		// When a panel is leaving, the new one waits 0.5 longer and the animation timer restarts.
		// Example: Plane to Shop with delay 0 moves Plane out and starts Shop with a 0.5 delay.
		// When nothing was shown, the timer is preset to 0.5 and there is no extra delay.
		if (MenuGlobals.activeGaragePanel != GaragePanel.None)
		{
			MenuGlobals.menuButtonGlobalDelay = delay + 0.5f;
			MenuGlobals.menuAnimationTimer = 0.0f;
		}
		else
		{
			MenuGlobals.menuAnimationTimer = 0.5f;
		}
		
  		//move in next panel
		switch(garagePanel)
		{
			case GaragePanel.Shop: panelGarageTabShop.MoveIn(); break;
			case GaragePanel.Plane: panelGarageTabPlane.MoveIn(); break;
			case GaragePanel.FreeCoins: panelGarageTabFreeCoins.MoveIn(); break;
			default: break;
		}
		
		//set new panel
		MenuGlobals.activeGaragePanel = garagePanel;
	}
	
	//===========================================================================
	//on purchase nonconsumable success
	//===========================================================================
    void OnPurchaseNonconsumableSuccess(string productId) 
    {
        //unlock items which were IAP bought
        
        //plane1
        if (productId == TPIAPManager.plane1Str)
        {
        	// Maps the product id to its plane and unlocks it, plays the buy sound and saves. It
        	// then edits the please wait box from OnGaragePlaneBuyClicked into a success message
        	// that can be closed. Ids that match none of the three are ignored.
        	airplanePrefs[MenuGlobals.iap_Plane1_Index].isLocked = false;
			audioManager.BuyPlay();
			
			SaveManager.SavePlaneStats(MenuGlobals.iap_Plane1_Index);
			SaveManager.SavePlayerStats();
			SaveManager.SaveAllGameData();
			
			messageBoxManager.SetMessage(LanguageHelper.GetUpgradePurchaseSuccessText());
			messageBoxManager.SetOKButtonActive(true);
			messageBoxManager.SetCanBeClosed(true);
        }
        //plane2
        else if (productId == TPIAPManager.plane2Str)
        {
        	// Same steps for the second store plane.
        	airplanePrefs[MenuGlobals.iap_Plane2_Index].isLocked = false;
			audioManager.BuyPlay();
			
			SaveManager.SavePlaneStats(MenuGlobals.iap_Plane2_Index);
			SaveManager.SavePlayerStats();
			SaveManager.SaveAllGameData();
			
			messageBoxManager.SetMessage(LanguageHelper.GetUpgradePurchaseSuccessText());
			messageBoxManager.SetOKButtonActive(true);
			messageBoxManager.SetCanBeClosed(true);
        }
        //plane3
        else if (productId == TPIAPManager.plane3Str)
        {
        	// Same steps for the third store plane.
        	airplanePrefs[MenuGlobals.iap_Plane3_Index].isLocked = false;
			audioManager.BuyPlay();
			
			SaveManager.SavePlaneStats(MenuGlobals.iap_Plane3_Index);
			SaveManager.SavePlayerStats();
			SaveManager.SaveAllGameData();
			
			messageBoxManager.SetMessage(LanguageHelper.GetUpgradePurchaseSuccessText());
			messageBoxManager.SetOKButtonActive(true);
			messageBoxManager.SetCanBeClosed(true);
        }
    }
    
	//===========================================================================
	//on purchase restore
	//===========================================================================
	void OnPurchaseRestore(string productId) 
	{
        //unlock items which were IAP bought
        
        //plane1
        if (productId == TPIAPManager.plane1Str)
        {
        	// Acts only while the plane is still locked. A restore for a plane that is already
        	// unlocked skips saving and shows no message.
        	AirplanePrefs plane1Prefs = airplanePrefs[MenuGlobals.iap_Plane1_Index];
        	
        	if (plane1Prefs.isLocked)
			{
				plane1Prefs.isLocked = false;
				
				SaveManager.SavePlaneStats(MenuGlobals.iap_Plane1_Index);
				SaveManager.SavePlayerStats();
				SaveManager.SaveAllGameData();
				
				// Unlike the purchase path, this opens a new info box instead of editing an
				// existing one.
				messageBoxManager.MoveIn(MessageBoxType.Info, LanguageHelper.GetUpgradeRestoreSuccessText(), LanguageHelper.GetMessageBoxOKText(), false, true, false);
			}
        }
        //plane2
        else if (productId == TPIAPManager.plane2Str)
        {
        	// Same rule for the second store plane: nothing happens unless it is still locked.
        	AirplanePrefs plane2Prefs = airplanePrefs[MenuGlobals.iap_Plane2_Index];
        	
        	if (plane2Prefs.isLocked)
			{
				plane2Prefs.isLocked = false;
				
				SaveManager.SavePlaneStats(MenuGlobals.iap_Plane2_Index);
				SaveManager.SavePlayerStats();
				SaveManager.SaveAllGameData();
				
				messageBoxManager.MoveIn(MessageBoxType.Info, LanguageHelper.GetUpgradeRestoreSuccessText(), LanguageHelper.GetMessageBoxOKText(), false, true, false);
			}
        }
        //plane3
        else if (productId == TPIAPManager.plane3Str)
        {
        	// Same rule for the third store plane: nothing happens unless it is still locked.
        	AirplanePrefs plane3Prefs = airplanePrefs[MenuGlobals.iap_Plane3_Index];
        	
        	if (plane3Prefs.isLocked)
			{
				plane3Prefs.isLocked = false;
				
				SaveManager.SavePlaneStats(MenuGlobals.iap_Plane3_Index);
				SaveManager.SavePlayerStats();
				SaveManager.SaveAllGameData();
	
				messageBoxManager.MoveIn(MessageBoxType.Info, LanguageHelper.GetUpgradeRestoreSuccessText(), LanguageHelper.GetMessageBoxOKText(), false, true, false);
			}
        }
	}
	
}
