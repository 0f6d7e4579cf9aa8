/*
 * Runs the main menu scene. Awake looks up scene objects and sibling managers by name, spawns
 * display copies of each airplane and hooks ad callbacks; Start then shows the main menu,
 * schedules ads and hooks purchase callbacks. Every frame, Update advances a real-time clock that
 * gates the button handlers through MenuGlobals.menuButtonMode, fades the dimming backgrounds,
 * deactivates closed panels every 2 s, routes Escape to the topmost open panel, polls sign-in and
 * raises or lowers the airplanes when the menu state changes. FixedUpdate picks the current
 * campaign and lays out its widgets. Panel switches pair a Deactivate call with an Activate call,
 * and each one resets the shared clock.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class MenuManager : MonoBehaviour
{
	// Common
	public bool planeSelectionAvailable = true;
	/// <summary>
	/// First dimming layer. Update moves its sprite alpha toward 0.8 or 0 at one unit per real
	/// second, depending on isTransparentBackgroundActive, and switches this object on or off
	/// around zero.
	/// </summary>
	private GameObject panelTransparency;
	private UISprite transparentBackgroundScript;
	private bool isTransparentBackgroundActive = false;
	/// <summary>
	/// Second dimming layer, which Update only fades out. It starts fading in Awake; once
	/// transparent it is deactivated and its alpha is reset to 0.8.
	/// </summary>
	private GameObject panelTransparency2;
	private UISprite transparentBackgroundScript2;
	private bool isTransparentBackground2FadingOut = true;
	
	// Main menu
	private UIButton btnMainMoreGames;
	private MenuItemTweener panelMainBottom;
	private MenuItemTweener panelMainBottomLeft;
	private MenuItemTweener panelMainBottomRight;
	private MenuItemTweener panelMainLeft;
	private MenuPopupTweener imgMainLogo;
	private MenuItemTweener panelHighScore;
	private UILabel lblHighScoreValue;
	private UIButton btnMainLeaderboard;
	private UIButton btnMainAchievements;
	private GameObject btnMainGPSignIn;
	private GameObject btnMainGPSignOut;
	/// <summary>
	/// Last sign-in state applied to the buttons. It starts false to match AwakeButtons, which
	/// disables leaderboard and achievements and hides the sign-out button.
	/// </summary>
	private bool oldGPSignIn = false;
	/// <summary>
	/// Accumulates Time.deltaTime; sign-in availability is polled each time this passes 1 s.
	/// </summary>
	private float gpSignInCheckTimer = 0.0f;
	/// <summary>
	/// Menu state seen by UpdateAirplanes on its previous run, compared with MenuGlobals.menuState
	/// to detect transitions.
	/// </summary>
	private MenuState oldMenuState;
	
	// Settings
	private GameObject sldSettingsMusic;
	private GameObject sldSettingsSound;
	private UISlider sldSettingsMusicScript;
	private UISlider sldSettingsSoundScript;
	private GameObject btnSettingsMusicOn;
	private GameObject btnSettingsMusicOff;
	private GameObject btnSettingsSoundOn;
	private GameObject btnSettingsSoundOff;
	private GameObject imgSettingsGraphicsHigh;
	private GameObject imgSettingsGraphicsMedium;
	private GameObject imgSettingsGraphicsLow;
	private UISprite imgSettingsGraphicsHighScript;
	private UISprite imgSettingsGraphicsMediumScript;
	private UISprite imgSettingsGraphicsLowScript;
	private UIButton cbSettingsGraphics;
	private UILabel cbSettingsGraphicsLabel;
	private UIPopupList cbSettingsGraphicsPopupList;
	private UILabel lblSettingsGraphics;
	/// <summary>
	/// Set by a click on the graphics popup and cleared after the next value change, so only
	/// changes that follow a click alter the quality.
	/// </summary>
	private bool graphicsClickedByUser = false;
	
	private GameObject btnSettingsEnglish;
	private GameObject btnSettingsTurkish;
	
	private GameObject btnSettingsImmersiveChecked;
	private GameObject btnSettingsImmersiveUnchecked;
	
	// Panels
	private MenuPopupTweener panelSettings;
	private MenuPopupTweener panelStarterKit;
	private MenuPopupTweener panelInfo;

	// Panel objects
	private GameObject panelSocialObj;
	private GameObject panelIAPObj;
	private GameObject panelCalibrationObj;
	private GameObject panelControlsObj;
	private GameObject panelInitialControlsObj;
	private GameObject panelFacebookAwardObj;
	private GameObject panelFacebookPopupObj;
	private GameObject panelGooglePlayPopupObj;
	private GameObject panelRateUsPopupObj;
	private GameObject panelLevelAwardObj;
	private GameObject panelRankAwardObj;	
	private GameObject panelSettingsObj;
	private GameObject panelStarterKitObj;
	private GameObject panelInfoObj;
	private GameObject panelPopupMenuObj;
	
	private AirplaneManager airplaneManager;
	/// <summary>
	/// Taken from AirplaneManager; the starter-kit entry is looked up by
	/// MenuGlobals.iap_StarterKitPlane_Index.
	/// </summary>
	private List<AirplanePrefs> airplanePrefs;
	/// <summary>
	/// CalculateShaders switches planes between these two: alphaShader for faded side planes,
	/// diffuseShader for the centered one.
	/// </summary>
	private Shader alphaShader;
	private Shader diffuseShader;
	
	/// <summary>
	/// Display airplanes created in AwakeAirplanes. Index i holds the plane at x = i *
	/// planeDistance, and airplaneMaterials[i] is that plane's own material instance.
	/// </summary>
	private List<Transform> airplanes = new List<Transform>();
	private List<Material> airplaneMaterials = new List<Material>();
	
	private AudioManager audioManager;
	private MenuGarageManager menuGarageManager;
	private MenuControlsManager menuControlsManager;
	private MenuSocialManager menuSocialManager;
	private MissionGUIManager missionGUIManager;
	private MenuDifficultyManager menuDifficultyManager;
	private MessageBoxManager messageBoxManager;

	/// <summary>
	/// Real time at the end of the previous Update; differences from it give frame deltas that
	/// Time.timeScale does not affect.
	/// </summary>
	private float lastRealTime;
	
	// iPhone5 helpers
	private GameObject btnMainMoreGamesObj;
	private GameObject btnMainQuadelorObj;
	private GameObject btnMainCampaignObj;
	private GameObject panelMainCampaignDailyOfferObj;
	private GameObject lblMainCampaignHeaderObj;
	private UILabel lblMainCampaignHeader;
	private GameObject lblMainCampaignTimerObj;
	private UILabel lblMainCampaignTimer;
	private Transform btnMainMoreGamesTrans;
	private Transform btnMainQuadelorTrans;
	
	// Campaigns
	private bool isCampaignButtonClicked;
	/// <summary>
	/// Whether the campaign layout (button shown, side buttons at ±150) is applied; it guards the
	/// one-time layout transitions in UpdateCampaigns.
	/// </summary>
	private bool isCampaignButtonActive;
	private UILabel lblStarterKitBuy;
	/// <summary>
	/// Localized header texts, reloaded each time the main menu is activated.
	/// </summary>
	private string campaignStarterKitStr;
	private string campaignBonus25Str;
	/// <summary>
	/// Blink phase: the daily-offer panel is shown while campaignBlink is false.
	/// </summary>
	private float campaignBlinkTimer;
	private bool campaignBlink;
	
	void Awake()
	{
		Globals.screenManager.InitializeScreen();
		
		lastRealTime = Time.realtimeSinceStartup;
        // GameObject.Find returns only active objects, so every panel looked up below must be
        // active when the scene loads. Start and the periodic panel cleanup deactivate them
        // afterwards.
        audioManager = GameObject.Find("Audio Manager").GetComponent(typeof(AudioManager)) as AudioManager;
		menuGarageManager = GetComponent<MenuGarageManager>();
		menuControlsManager = GetComponent<MenuControlsManager>();
		menuSocialManager = GetComponent<MenuSocialManager>();
		missionGUIManager = GetComponent<MissionGUIManager>();
		menuDifficultyManager = GetComponent<MenuDifficultyManager>();
		messageBoxManager = GetComponent<MessageBoxManager>();
		
		airplaneManager = GameObject.Find("Main Manager").GetComponent<AirplaneManager>();
		airplanePrefs = airplaneManager.airplanePrefs;
		// Both shaders are found by name, and CalculateShaders compares material shader names
		// against them to decide whether to swap.
		alphaShader = Shader.Find("Custom/CustomVertexlitAlpha");
		diffuseShader = Shader.Find("Mobile/VertexLit");

		panelTransparency = GameObject.Find("panelTransparency");
		transparentBackgroundScript = GameObject.Find("transparentBackground").GetComponent<UISprite>();		
		panelTransparency2 = GameObject.Find("panelTransparency2");
		transparentBackgroundScript2 = GameObject.Find("transparentBackground2").GetComponent<UISprite>();
		isTransparentBackground2FadingOut = true;
		
		panelSocialObj = GameObject.Find("panelSocial");
		panelIAPObj = GameObject.Find("panelIAP");
		panelCalibrationObj = GameObject.Find("panelCalibration");
		panelControlsObj = GameObject.Find("panelControls");
		panelInitialControlsObj = GameObject.Find("panelInitialControls");
		panelFacebookAwardObj = GameObject.Find("panelFacebookAward");
		panelFacebookPopupObj = GameObject.Find("panelFacebookPopup");
		panelGooglePlayPopupObj = GameObject.Find("panelGooglePlayPopup");
		panelRateUsPopupObj = GameObject.Find("panelRateUsPopup");
		panelLevelAwardObj = GameObject.Find("panelLevelAward");
		panelRankAwardObj = GameObject.Find("panelRankAward");	
		panelSettingsObj = GameObject.Find("panelSettings");
		panelStarterKitObj = GameObject.Find("panelStarterKit");
		panelInfoObj = GameObject.Find("panelInfo");
		panelPopupMenuObj = GameObject.Find("panelPopupMenu");

		btnSettingsImmersiveChecked = GameObject.Find("btnSettingsImmersiveChecked");
		btnSettingsImmersiveUnchecked = GameObject.Find("btnSettingsImmersiveUnchecked");
		
		// iPhone5 helpers
		btnMainMoreGamesObj = GameObject.Find("btnMainMoreGames");
		btnMainQuadelorObj = GameObject.Find("btnMainQuadelor");
		btnMainCampaignObj = GameObject.Find("btnMainCampaign");
		panelMainCampaignDailyOfferObj = GameObject.Find("panelMainCampaignDailyOffer");
		lblMainCampaignHeaderObj = GameObject.Find("lblMainCampaignHeader");
		lblMainCampaignHeader = lblMainCampaignHeaderObj.GetComponent<UILabel>();
		lblMainCampaignTimerObj = GameObject.Find("lblMainCampaignTimer");
		lblMainCampaignTimer = lblMainCampaignTimerObj.GetComponent<UILabel>();
		btnMainMoreGamesTrans = btnMainMoreGamesObj.transform;
		btnMainQuadelorTrans = btnMainQuadelorObj.transform;
		
		lblStarterKitBuy = GameObject.Find("lblStarterKitBuy").GetComponent<UILabel>();
		
		// When immersive mode is supported, only the checkbox matching Globals.isImmersiveModeOn
		// stays visible.
		if (ImmersiveMode.SupportsImmersive())
		{
			if (Globals.isImmersiveModeOn)
			{
				btnSettingsImmersiveUnchecked.SetActive(false);
			}
			else
			{
				btnSettingsImmersiveChecked.SetActive(false);
			}
		}
		else
		{
			// Without immersive support both checkboxes are hidden, and the controls button is
			// moved to world X 0 to take the freed space.
			Transform btnSettingsControls = GameObject.Find("btnSettingsControls").transform;
			btnSettingsImmersiveChecked.SetActive(false);
			btnSettingsImmersiveUnchecked.SetActive(false);
			
			Vector3 tempPos = btnSettingsControls.position;
			tempPos.x = 0.0f;
			btnSettingsControls.position = tempPos;
		}
		
		// Order matters here: AwakeAirplanes fills the material list that CalculateShaders uses in
		// Start, and AwakeButtons reads audioManager, which is found above.
		AwakeAirplanes();
		AwakeButtons();
		AwakePanels();
		
		// Restarts the animation clock, so buttons stay locked until 0.75 s of real time have
		// passed.
		MenuGlobals.menuAnimationTimer = 0.0f;
		
		audioManager.InGameMusicStop();
		audioManager.InGameMusic2Stop();
		
		// Sleep timeout in seconds: the device may dim after 120 s without input while in the
		// menu.
		Screen.sleepTimeout = 120;
		
		MenuGlobals.ResetMenuGarbageCollector();
		
		btnMainMoreGames = GameObject.Find("btnMainMoreGames").GetComponent<UIButton>();
		// The more-games button stays disabled until its content is cached. It is enabled at once
		// if already cached, otherwise when OnMoreAppsCached fires after the cache request below.
		btnMainMoreGames.isEnabled = false;
		// Existing handlers are cleared before OnMoreAppsCached subscribes; OnDestroy unsubscribes
		// it again.
		TPChartboostManager.ClearAllEvents();
		TPChartboostManager.moreAppsCached += OnMoreAppsCached;
		if (TPChartboostManager.IsMoreAppsCached())
		{
			btnMainMoreGames.isEnabled = true;
		}
		else
		{
			TPChartboostManager.CacheMoreApps();
		}
	}
	

	private void OnMoreAppsCached()
	{
		btnMainMoreGames.isEnabled = true;
	}
	
	/// <summary>
	/// Removes the static event handlers added in Awake and Start, so a destroyed menu receives no
	/// callbacks.
	/// </summary>
	private void OnDestroy()
	{
		TPChartboostManager.moreAppsCached -= OnMoreAppsCached;
		
		TPIAPManager.iapPurchaseNonconsumableSuccessEvent -= OnPurchaseNonconsumableSuccess;
		TPIAPManager.iapPurchaseRestoreEvent -= OnPurchaseRestore;
	}
	
	// Use this for initialization
	void Start ()
	{	
		// Runs once before the first frame, so side planes already have their faded alpha and
		// hidden trails.
		CalculateShaders();
		
		// Activate start menu
		ActivateMainMenu(0.0f);
		// No garage sub-panel is open when the menu starts.
		MenuGlobals.activeGaragePanel = GaragePanel.None;

		// These panels were active only so Awake could find them. ActivateSettingsMenu and its
		// sibling methods reactivate them when shown.
		panelSettingsObj.SetActive(false);
		panelStarterKitObj.SetActive(false);
		panelInfoObj.SetActive(false);
		
		// Auto sign in google play services
		TPGameServicesManager.AuthenticateGameCenter();
		
		// iPhone5 helpers
		btnMainCampaignObj.SetActive(false);
		// Campaign widgets start hidden with isCampaignButtonActive false, so the first
		// FixedUpdate lays them out from a known state.
		panelMainCampaignDailyOfferObj.SetActive(false);
		lblMainCampaignHeaderObj.SetActive(false);
		lblMainCampaignTimerObj.SetActive(false);
		isCampaignButtonActive = false;
		
		// Cache and show ads
		StartCoroutine("PopupAdShower");
		
		// Purchase handlers are subscribed here and removed in OnDestroy.
		TPIAPManager.iapPurchaseNonconsumableSuccessEvent += OnPurchaseNonconsumableSuccess;
		TPIAPManager.iapPurchaseRestoreEvent += OnPurchaseRestore;
	}
	
	/// <summary>
	/// Coroutine that stages ads after the scene starts. It shows the banner at 0.3 s, then at 2 s
	/// shows a popup ad, caches one interstitial 1 s later and another 4 s after that. All steps
	/// after the banner are skipped when MenuGlobals.hasRateUsPopupShown is true at the 2 s mark.
	/// </summary>
	IEnumerator PopupAdShower()
	{
		// Show admob banner
		yield return new WaitForSeconds(0.3f);
		TPAdmobManager.ShowTopBanner(true);
		yield return new WaitForSeconds(1.7f);

		if (MenuGlobals.hasRateUsPopupShown == false)
		{
			PopupAddManager.ShowPopupAd(PopupAddType.Regular);
			
			yield return new WaitForSeconds(1.0f);
			PopupAddManager.CacheCBInterstitial();

			// Admob slows the game flow
			yield return new WaitForSeconds(4.0f);
			PopupAddManager.CacheAdmobInterstitial();
		}
	}

	private void FixedUpdate()
	{
		// Campaigns are evaluated on the fixed timestep. Inside FixedUpdate, Time.deltaTime
		// returns the fixed step length, so the blink timer still counts seconds.
		UpdateCampaigns();	
	}
	
	private void UpdateCampaignStrings()
	{
		campaignStarterKitStr = LanguageHelper.GetStarterKitText();
		campaignBonus25Str = LanguageHelper.GetBonus25Text();
	}
	
	/// <summary>
	/// Recomputes the campaign flags from scratch on every call, so a campaign whose conditions
	/// stop holding disappears on the next step.
	/// </summary>
	private void UpdateCampaigns()
	{
		Globals.hasDiscountCampaign = false;
		Globals.hasStarterKitCampaign = false;
		
		System.DateTime now = System.DateTime.Now; 
    	// The local day of the month drives the discount campaign: day 5 maps to DiscountSet3, 15
    	// to DiscountSet4, 25 to DiscountSet5, and any other day gives no discount.
    	int day = now.Day; 
    	
		// Starter Kit campaign: Show this if starter kit plane still locked and user did no play more than 30 games
		if (Globals.playerStats.hasPermanentRemoveAds == false &&
			airplanePrefs[MenuGlobals.iap_StarterKitPlane_Index].isLocked == true &&
			TPIAPManager.starterkitIsAvailable == true &&
			Globals.playerStats.lifetimePlayCount < 30)
		{
			// The starter kit wins whenever all four conditions hold (no permanent ad removal,
			// starter-kit plane still locked, product available, fewer than 30 lifetime plays),
			// and the discount branch is then not checked.
			Globals.hasStarterKitCampaign = true;
		}
		else if (TPIAPManager.gem3xIsAvailable && TPIAPManager.coin3xIsAvailable)
		{
			if (day == 5 || day == 15 || day == 25)
			{
				Globals.hasDiscountCampaign = true;
				if (day == 5) Globals.discountCampaignType = DiscountCampaignType.DiscountSet3;
				else if (day == 15) Globals.discountCampaignType = DiscountCampaignType.DiscountSet4;
				else Globals.discountCampaignType = DiscountCampaignType.DiscountSet5;
			}
		}
		
		Globals.hasAnyCampaign = Globals.hasDiscountCampaign || Globals.hasStarterKitCampaign;
	
		if (Globals.hasAnyCampaign)
		{
			// After a click, campaignBlink is pinned true, which keeps the daily-offer panel
			// hidden. Otherwise it flips each time the timer passes 1 s.
			if (isCampaignButtonClicked)
			{
				campaignBlink = true;
			}
			else
			{
				campaignBlinkTimer+= Time.deltaTime;
				if (campaignBlinkTimer > 1.0f)
				{
					campaignBlink = !campaignBlink;
					campaignBlinkTimer = 0f;
				}
			}

			// Entering the campaign layout happens once: show the button and header, then spread
			// the two side buttons to x = ±150 to make room.
			if (!isCampaignButtonActive)
			{
				if (!btnMainCampaignObj.activeSelf)
				{
					btnMainCampaignObj.SetActive(true);
				}
				if (!lblMainCampaignHeaderObj.activeSelf)
				{
					lblMainCampaignHeaderObj.SetActive(true);
				}
				
				btnMainMoreGamesTrans.localPosition = new Vector3(-150.0f, btnMainMoreGamesTrans.localPosition.y, btnMainMoreGamesTrans.localPosition.z);
				btnMainQuadelorTrans.localPosition = new Vector3(150.0f, btnMainQuadelorTrans.localPosition.y, btnMainQuadelorTrans.localPosition.z);
				
				isCampaignButtonActive = true;
			}

			// SetActive is called only when the panel's state differs from !campaignBlink, so it
			// is not called every step.
			if (panelMainCampaignDailyOfferObj.activeSelf == campaignBlink)
			{
				panelMainCampaignDailyOfferObj.SetActive(!campaignBlink);
			}
			
			if (Globals.hasStarterKitCampaign)
			{
				lblMainCampaignHeader.text = campaignStarterKitStr;
			}
			else if (Globals.hasDiscountCampaign)
			{
				lblMainCampaignHeader.text = campaignBonus25Str;
				if (!lblMainCampaignTimerObj.activeSelf)
				{
					lblMainCampaignTimerObj.SetActive(true);
				}
				
				// Counts down to 23:59:59.999 today. TimeSpan.ToString gives hh:mm:ss followed by
				// a fraction, and the first 8 characters keep hh:mm:ss. At 22:30:00.000 the span
				// is 01:29:59.999 and the label shows 01:29:59.
				TimeSpan timeTillMidnight = new DateTime(now.Year, now.Month, now.Day, 23, 59, 59, 999) - now;
				lblMainCampaignTimer.text = timeTillMidnight.ToString().Substring(0, 8);
			}
		}
		else if (isCampaignButtonActive)
		{
			// Leaving the campaign layout: the side buttons return to x = ±70 and each campaign
			// widget is hidden if still active.
			btnMainMoreGamesTrans.localPosition = new Vector3(-70.0f, btnMainMoreGamesTrans.localPosition.y, btnMainMoreGamesTrans.localPosition.z);
			btnMainQuadelorTrans.localPosition = new Vector3(70.0f, btnMainQuadelorTrans.localPosition.y, btnMainQuadelorTrans.localPosition.z);
			
			if (btnMainCampaignObj.activeSelf)
			{
				btnMainCampaignObj.SetActive(false);
			}
			if (panelMainCampaignDailyOfferObj.activeSelf)
			{
				panelMainCampaignDailyOfferObj.SetActive(false);
			}
			if (lblMainCampaignHeaderObj.activeSelf)
			{
				lblMainCampaignHeaderObj.SetActive(false);
			}
			if (lblMainCampaignTimerObj.activeSelf)
			{
				lblMainCampaignTimerObj.SetActive(false);
			}
			
			isCampaignButtonActive = false;
		}
	}
	
	/// <summary>
	/// Opens the starter-kit panel with a buy label carrying the product price, or opens the garage
	/// store during a discount.
	/// </summary>
	public void OnMainCampaignClicked()
	{
		if (MenuGlobals.menuButtonMode != MenuButtonMode.Ready) return;
		// Recorded so UpdateCampaigns stops the blink with the offer panel hidden.
		isCampaignButtonClicked = true;
		
		if (Globals.hasStarterKitCampaign)
		{
			lblStarterKitBuy.text = LanguageHelper.GetMessageBoxBuyText() + " (" + TPIAPManager.starterkitPrice + ")";
			DeactivateMainMenu(0.0f);
			ActivateStarterKitMenu(0.0f);
		}
		else if (Globals.hasDiscountCampaign)
		{
			menuGarageManager.OnGarageStoreClicked();
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Recalculated every frame because the camera can scroll between planes.
		CalculateShaders();
		
		// Real time is used so menu animations and button locking keep working when Time.timeScale
		// is 0 or reduced.
		float realTime = Time.realtimeSinceStartup;
		float realtimeDelta = realTime - lastRealTime;
		MenuGlobals.menuAnimationTimer += realtimeDelta;
		
		// Check whether buttons are ready
		if (MenuGlobals.menuAnimationTimer > 0.75f + MenuGlobals.menuButtonGlobalDelay)
		{
			// Buttons unlock once the clock passes 0.75 s plus the delay stored by the last
			// Activate or Deactivate call. With a delay of 0.6 that is 1.35 s after the switch.
			MenuGlobals.menuButtonMode = MenuButtonMode.Ready;
		}
		else {
			MenuGlobals.menuButtonMode = MenuButtonMode.Animating;
		}

		// Transparent back ground
		Color tempColor = transparentBackgroundScript.color;
		// Alpha moves one unit per real second, capped at 0.8 while active and floored at 0
		// otherwise. Fading out from 0.8 takes 0.8 s.
		if (isTransparentBackgroundActive)
		{
			tempColor.a = Mathf.Min(0.8f, tempColor.a + realtimeDelta);
		}
		else
		{
			tempColor.a = Mathf.Max(0.0f, tempColor.a - realtimeDelta);
		}
		
		// Keep an eye on whether transparent background is active or not
		if (tempColor.a <= 0.001f)
		{
			// The panel is switched off once it is nearly transparent, and the new color is
			// written back only while the panel is visible.
			if (panelTransparency.activeSelf == true)
			{
				panelTransparency.SetActive(false);
			}
		}
		else
		{
			if (panelTransparency.activeSelf == false)
			{
				panelTransparency.SetActive(true);
			}
			transparentBackgroundScript.color = tempColor;
		}
		
		// Once this layer reaches 0 it is deactivated and its alpha preset to 0.8 for its next
		// appearance.
		if (isTransparentBackground2FadingOut)
		{
			Color tempColor2 = transparentBackgroundScript2.color;
			tempColor2.a = Mathf.Max(0.0f, tempColor2.a - realtimeDelta);
			
			// Keep an eye on whether transparent background is active or not
			if (tempColor2.a <= 0.001f)
			{
				panelTransparency2.SetActive(false);
				isTransparentBackground2FadingOut = false;
				tempColor2.a = 0.8f;
			}
			
			transparentBackgroundScript2.color = tempColor2;
		}
		
		// Check garbage collection for panels - only check it once in a while
		MenuGlobals.menuGarbageCollectorTimer += realtimeDelta;
		// Every 2 s of real time, any panel whose MenuGlobals flag is false but whose object is
		// still active is deactivated. The Deactivate*Menu methods reset this timer, so a closing
		// panel stays active for at least 2 s and its move-out tween has time to run.
		if (MenuGlobals.menuGarbageCollectorTimer > 2.0f)
		{
			if (MenuGlobals.isPanelSocialActive == false && panelSocialObj.activeSelf)
			{
				panelSocialObj.SetActive(false);
			}
			if (MenuGlobals.isPanelStoreActive == false && panelIAPObj.activeSelf)
			{
				panelIAPObj.SetActive(false);
			}
			if (MenuGlobals.isPanelCalibrationsActive == false && panelCalibrationObj.activeSelf)
			{
				panelCalibrationObj.SetActive(false);
			}
			if (MenuGlobals.isPanelControlsActive == false && panelControlsObj.activeSelf)
			{
				panelControlsObj.SetActive(false);
			}
			if (MenuGlobals.isPanelInitialControlsActive == false && panelInitialControlsObj.activeSelf)
			{
				panelInitialControlsObj.SetActive(false);
			}
			if (MenuGlobals.isPanelFacebookAwardActive == false && panelFacebookAwardObj.activeSelf)
			{
				panelFacebookAwardObj.SetActive(false);
			}
			if (MenuGlobals.isPanelFacebookPopupActive == false && panelFacebookPopupObj.activeSelf)
			{
				panelFacebookPopupObj.SetActive(false);
			}
			if (MenuGlobals.isPanelGooglePlayPopupActive == false && panelGooglePlayPopupObj.activeSelf)
			{
				panelGooglePlayPopupObj.SetActive(false);
			}
			if (MenuGlobals.isPanelRateUsPopupActive == false && panelRateUsPopupObj.activeSelf)
			{
				panelRateUsPopupObj.SetActive(false);
			}
			if (MenuGlobals.isPanelLevelAwardActive == false && panelLevelAwardObj.activeSelf)
			{
				panelLevelAwardObj.SetActive(false);
			}
			if (MenuGlobals.isPanelRankAwardActive == false && panelRankAwardObj.activeSelf)
			{
				panelRankAwardObj.SetActive(false);
			}
			if (MenuGlobals.isPanelSettingsActive == false && panelSettingsObj.activeSelf)
			{
				panelSettingsObj.SetActive(false);
			}
			if (MenuGlobals.isPanelStarterKitActive == false && panelStarterKitObj.activeSelf)
			{
				panelStarterKitObj.SetActive(false);
			}
			if (MenuGlobals.isPanelInfoActive == false && panelInfoObj.activeSelf)
			{
				panelInfoObj.SetActive(false);
			}
			if (MenuGlobals.isPanelPopupMenuActive == false && panelPopupMenuObj.activeSelf)
			{
				panelPopupMenuObj.SetActive(false);
			}
			MenuGlobals.menuGarbageCollectorTimer = 0.0f;
		}
		
		// Escape acts on the first match only, in this order: the message box, the open panels in
		// the order listed, then the garage or difficulty screen. On the main menu it asks to
		// quit.
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			// If the message box is open but cannot be closed, Escape does nothing.
			if (messageBoxManager.IsActive())
			{
				if (messageBoxManager.CanBeClosed())
				{
					messageBoxManager.OnMessageBoxCloseClicked();
				}
			}
			else if (MenuGlobals.isPanelSocialActive)
			{
				menuGarageManager.OnGarageSocialCloseClicked();
			}
			else if (MenuGlobals.isPanelStoreActive)
			{
				menuGarageManager.OnGarageStoreCloseClicked();
			}
			else if (MenuGlobals.isPanelCalibrationsActive)
			{
				menuControlsManager.OnCalibrationCloseClicked();
			}
			else if (MenuGlobals.isPanelControlsActive)
			{
				OnControlsCloseClicked();
			}
			else if (MenuGlobals.isPanelInitialControlsActive)
			{
				menuDifficultyManager.OnInitialControlsCloseClicked();
			}
			else if (MenuGlobals.isPanelFacebookAwardActive)
			{
				menuSocialManager.OnFacebookAwardCloseClicked();
			}
			else if (MenuGlobals.isPanelFacebookPopupActive)
			{
				menuSocialManager.OnFacebookPopupCloseClicked();
			}
			else if (MenuGlobals.isPanelGooglePlayPopupActive)
			{
				menuSocialManager.OnGooglePlayPopupLaterClicked();
			}
			else if (MenuGlobals.isPanelRateUsPopupActive)
			{
				menuSocialManager.OnRateUsPopupLaterClicked();
			}
			else if (MenuGlobals.isPanelLevelAwardActive)
			{
				missionGUIManager.OnLevelAwardCloseClicked();
			}
			else if (MenuGlobals.isPanelRankAwardActive)
			{
				missionGUIManager.OnRankAwardCloseClicked();
			}
			else if (MenuGlobals.isPanelSettingsActive)
			{
				OnSettingsCloseClicked();
			}
			else if (MenuGlobals.isPanelStarterKitActive)
			{
				OnStarterKitCloseClicked();
			}
			else if (MenuGlobals.isPanelInfoActive)
			{
				OnInfoCloseClicked();
			}
			else if (MenuGlobals.isPanelPopupMenuActive)
			{
				menuGarageManager.OnGarageMissionsCloseClicked();
			}
			else if (MenuGlobals.menuState == MenuState.GarageMenu)
			{
				OnGarageBackClicked();
			}
			else if (MenuGlobals.menuState == MenuState.DifficultyMenu)
			{
				menuGarageManager.OnDifficultyBackClicked();
			}
			else
			{
				// The quit box is told an ad is available only for players without permanent ad
				// removal, and only when an interstitial is cached.
				bool isAdAvailable = false;
				if (!Globals.playerStats.hasPermanentRemoveAds &&
					(TPChartboostManager.HasCachedInterstitial() || TPAdmobManager.HasCachedInsterstitial()))
				{
					isAdAvailable = true;
				}
				
				messageBoxManager.MoveIn(MessageBoxType.Quit, LanguageHelper.GetQuitMessageText(), LanguageHelper.GetQuitText(), true, true, isAdAvailable);
			}
		}
		
		// Sign in check timer
		gpSignInCheckTimer += Time.deltaTime;
		// Polled once per second. The buttons change only when availability differs from the last
		// applied value.
		if (gpSignInCheckTimer > 1.0f)
		{
			bool newGPSignIn = TPGameServicesManager.IsGameServiceAvailable();
			if (newGPSignIn != oldGPSignIn)
			{
				if (newGPSignIn)
				{
					btnMainGPSignIn.SetActive(false);
					btnMainGPSignOut.SetActive(true);
					btnMainLeaderboard.isEnabled = true;
					btnMainAchievements.isEnabled = true;
				}
				else
				{
					btnMainGPSignIn.SetActive(true);
					btnMainGPSignOut.SetActive(false);
					btnMainLeaderboard.isEnabled = false;
					btnMainAchievements.isEnabled = false;
				}
				oldGPSignIn = newGPSignIn;
			}
			
			gpSignInCheckTimer = 0.0f;
		}
		
		// Update airplanes
		UpdateAirplanes();

		// Sampled again at the end of the frame; the next frame's delta is measured from here.
		lastRealTime = Time.realtimeSinceStartup;
	}
	
	/// <summary>
	/// Fades each display airplane by its horizontal distance from the camera. Plane i sits at x =
	/// i * planeDistance and is compared with the camera X minus cameraXOffset. Within 0.2 units it
	/// gets the opaque shader and its trails. Otherwise it gets the alpha shader, no trails, and
	/// alpha = clamp(1 - 1.5 * dist / planeDistance, 0, 1). At half a spacing alpha is 0.25; at two
	/// thirds of a spacing or more it is 0.
	/// </summary>
	private void CalculateShaders()
	{
		planeSelectionAvailable = false;
		float cameraXPos = Camera.main.transform.position.x - MenuGlobals.cameraXOffset;
		for (int i = 0; i < airplaneMaterials.Count; i++)
		{
			float dist = Mathf.Abs(cameraXPos - i * MenuGlobals.planeDistance);
			if (dist < 0.2f)
			{
				planeSelectionAvailable = true;
				// Shaders are compared by name, so the swap and the trail toggling happen only
				// when the state changes, not every frame.
				if (airplaneMaterials[i].shader.name != diffuseShader.name)
				{
					airplaneMaterials[i].shader = diffuseShader;
					airplanes[i].FindChild("Trail1").gameObject.SetActive(true);
					airplanes[i].FindChild("Trail2").gameObject.SetActive(true);
				}
			}
			else
			{
				if (airplaneMaterials[i].shader.name != alphaShader.name)
				{
					airplaneMaterials[i].shader = alphaShader;
					airplanes[i].FindChild("Trail1").gameObject.SetActive(false);
					airplanes[i].FindChild("Trail2").gameObject.SetActive(false);
				}
                float newAlpha = Mathf.Clamp(1.0f - 1.5f * (dist / MenuGlobals.planeDistance), 0.0f, 1.0f);
                airplaneMaterials[i].SetColor("_Color", new Color(1.0f, 1.0f, 1.0f, newAlpha));
			}
		}
	}
	
	/// <summary>
	/// Creates one menu copy per entry in airplaneManager.airplaneList, spaced planeDistance apart
	/// along X at height 7, with a fixed tilt and scale 10, and strips each to a display model.
	/// </summary>
	private void AwakeAirplanes()
	{
		for (int i = 0; i < airplaneManager.airplaneList.Count; i++)
		{
			GameObject airplane = Instantiate(airplaneManager.airplaneList[i], 
                                              new Vector3(i * MenuGlobals.planeDistance, 7.0f, 0.0f),
                                              Quaternion.Euler(new Vector3(10.3f, 153.0f, 344.0f))) as GameObject;
			airplane.transform.localScale = new Vector3(10.0f, 10.0f, 10.0f);
			
			// Each MonoBehaviour whose type is not a subclass of AirplanePrefs is disabled, so
			// gameplay scripts do not run on the display copies.
			foreach (MonoBehaviour comp in airplane.GetComponents<MonoBehaviour>())
			{
				if(!comp.GetType().IsSubclassOf(typeof(AirplanePrefs)))
				{
					comp.enabled = false;
				}
			}
			
			airplane.AddComponent<MenuAirplaneHandler>();
			
			// Disable child components that are not necessary
			int childCount = airplane.transform.childCount;
			for (int j = 0; j < childCount; j++)
			{
				Transform child = airplane.transform.GetChild(j);
				if (child.name != "Propeller" && child.name != "Propeller2" &&
					child.name != "Fire1" && child.name != "Fire2" && child.name != "p40_prop001")
				{
					child.gameObject.SetActive(false);
				}
			}
			airplane.rigidbody.collider.enabled = false;
			
			// Reading renderer.material gives this instance its own material copy, so per-plane
			// shader and alpha changes leave the shared asset alone.
			Material material = airplane.renderer.material;
			material.shader = alphaShader;
			airplaneMaterials.Add(material);
			airplanes.Add(airplane.transform);
		}
		
		// Published so other menu code knows how many planes exist.
		MenuGlobals.planeCount = airplaneManager.airplaneList.Count;
	}
	
	/// <summary>
	/// Caches the main and settings widgets and syncs them with saved state. Leaderboard and
	/// achievements start disabled and sign-out hidden until Update's sign-in poll sees the
	/// service. The audio toggles and sliders mirror the audio manager, and only the graphics icon
	/// matching Globals.graphicsQuality is shown.
	/// </summary>
	private void AwakeButtons()
	{
		// Main
		panelMainBottom = GameObject.Find("panelMainBottom").GetComponent<MenuItemTweener>();
		panelMainBottomLeft = GameObject.Find("panelMainBottomLeft").GetComponent<MenuItemTweener>();
		panelMainBottomRight = GameObject.Find("panelMainBottomRight").GetComponent<MenuItemTweener>();
		panelMainLeft = GameObject.Find("panelMainLeft").GetComponent<MenuItemTweener>();
		imgMainLogo = GameObject.Find("imgMainLogo").GetComponent<MenuPopupTweener>();
		panelHighScore = GameObject.Find("panelHighScore").GetComponent<MenuItemTweener>();
		lblHighScoreValue = GameObject.Find("lblHighScoreValue").GetComponent<UILabel>();
		btnMainLeaderboard = GameObject.Find("btnMainLeaderboard").GetComponent<UIButton>();
		btnMainLeaderboard.isEnabled = false;
		btnMainAchievements = GameObject.Find("btnMainAchievements").GetComponent<UIButton>();
		btnMainAchievements.isEnabled = false;
		btnMainGPSignIn = GameObject.Find("btnMainGPSignIn");
		btnMainGPSignOut = GameObject.Find("btnMainGPSignOut");
		btnMainGPSignOut.SetActive(false);
		oldGPSignIn = false;
		
		// Settings
		sldSettingsMusic = GameObject.Find("sldSettingsMusic");
		sldSettingsSound = GameObject.Find("sldSettingsSound");
		sldSettingsMusicScript = sldSettingsMusic.GetComponent<UISlider>();
		sldSettingsSoundScript = sldSettingsSound.GetComponent<UISlider>();
		btnSettingsMusicOff = GameObject.Find("btnSettingsMusicOff");
		btnSettingsMusicOn = GameObject.Find("btnSettingsMusicOn");
		btnSettingsSoundOff = GameObject.Find("btnSettingsSoundOff");
		btnSettingsSoundOn = GameObject.Find("btnSettingsSoundOn");
		sldSettingsMusicScript.value = audioManager.MusicVolume;
		sldSettingsSoundScript.value = audioManager.SfxVolume;		
		btnSettingsMusicOn.SetActive(!audioManager.MusicMute);
		btnSettingsMusicOff.SetActive(audioManager.MusicMute);
		sldSettingsMusic.SetActive(!audioManager.MusicMute);
		btnSettingsSoundOn.SetActive(!audioManager.SfxMute);
		btnSettingsSoundOff.SetActive(audioManager.SfxMute);
		sldSettingsSound.SetActive(!audioManager.SfxMute);
		imgSettingsGraphicsHigh = GameObject.Find("imgSettingsGraphicsHigh");
		imgSettingsGraphicsMedium = GameObject.Find("imgSettingsGraphicsMedium");
		imgSettingsGraphicsLow = GameObject.Find("imgSettingsGraphicsLow");
		cbSettingsGraphicsPopupList = GameObject.Find("cbSettingsGraphics").GetComponent<UIPopupList>();
		imgSettingsGraphicsHigh.SetActive(Globals.graphicsQuality == GraphicsQuality.High);
		imgSettingsGraphicsMedium.SetActive(Globals.graphicsQuality == GraphicsQuality.Medium);
		imgSettingsGraphicsLow.SetActive(Globals.graphicsQuality == GraphicsQuality.Low);
		// The popup value is the enum name, the same strings that OnSettingsGraphicsValueChanged
		// maps back.
		cbSettingsGraphicsPopupList.value = Globals.graphicsQuality.ToString();
		
		btnSettingsEnglish = GameObject.Find("btnSettingsEnglish");
		btnSettingsTurkish = GameObject.Find("btnSettingsTurkish");
		
		UpdateSettingsLanguageButtons();
	}
	
	private void AwakePanels()
	{
		// Panels
		panelSettings = GameObject.Find("panelSettings").GetComponent<MenuPopupTweener>();
		panelStarterKit = GameObject.Find("panelStarterKit").GetComponent<MenuPopupTweener>();
		panelInfo = GameObject.Find("panelInfo").GetComponent<MenuPopupTweener>();
	}
	
	/// <summary>
	/// Shows the button for the current language: Turkish shows the Turkish button, and any other
	/// language shows English.
	/// </summary>
	private void UpdateSettingsLanguageButtons()
	{
		if (Localization.instance.currentLanguage == "Turkish")
		{
			btnSettingsTurkish.SetActive(true);
			btnSettingsEnglish.SetActive(false);
		}
		else
		{
			btnSettingsTurkish.SetActive(false);
			btnSettingsEnglish.SetActive(true);
		}
	}
	
	public void ActivateTransparentBackground()
	{
		// Only sets the target; Update performs the fade.
		isTransparentBackgroundActive = true;
	}
	
	public void DeactivateTransparentBackground()
	{
		isTransparentBackgroundActive = false;
	}

	// Activation
	public void ActivateMainMenu(float delay)
	{
		// Each Activate and Deactivate method restarts the shared animation clock and stores its
		// delay, locking buttons for 0.75 s plus that delay.
		MenuGlobals.menuAnimationTimer = 0.0f;
		MenuGlobals.menuButtonGlobalDelay = delay;
		MenuGlobals.menuState = MenuState.MainMenu;
		
		// Campaign headers are reloaded here so a language changed in settings appears on return.
		UpdateCampaignStrings();
		
		panelMainBottom.MoveIn(false);
		panelMainBottomLeft.MoveIn(false);
		panelMainBottomRight.MoveIn(false);
		
		imgMainLogo.MoveIn(false);
	}

	private void DeactivateMainMenu(float delay)
	{
		MenuGlobals.menuAnimationTimer = 0.0f;
		MenuGlobals.menuButtonGlobalDelay = delay;
		
		panelMainBottom.MoveOut(false);
		panelMainBottomLeft.MoveOut(false);
		panelMainBottomRight.MoveOut(false);
		
		imgMainLogo.MoveOut(false);
	}
	
	private void ActivateSettingsMenu(float delay)
	{
		MenuGlobals.menuAnimationTimer = 0.0f;
		MenuGlobals.menuButtonGlobalDelay = delay;
		// This flag drives Escape routing and the panel cleanup. The object is activated
		// explicitly because the cleanup may have switched it off.
		MenuGlobals.isPanelSettingsActive = true;
		
		panelSettings.gameObject.SetActive(true);
		panelSettings.MoveIn(false);
		panelMainLeft.MoveIn(false);
	}
	
	private void DeactivateSettingsMenu(float delay)
	{
		MenuGlobals.menuAnimationTimer = 0.0f;
		MenuGlobals.menuButtonGlobalDelay = delay;		
		// Clearing the flag lets the cleanup deactivate the panel, and resetting its timer delays
		// that by at least 2 s.
		MenuGlobals.isPanelSettingsActive = false;
		MenuGlobals.menuGarbageCollectorTimer = 0.0f;
		
		panelSettings.MoveOut(false);
		panelMainLeft.MoveOut(false);
	}
	
	private void ActivateStarterKitMenu(float delay)
	{
		MenuGlobals.menuAnimationTimer = 0.0f;
		MenuGlobals.menuButtonGlobalDelay = delay;
		MenuGlobals.isPanelStarterKitActive = true;
		
		panelStarterKit.gameObject.SetActive(true);
		panelStarterKit.MoveIn(false);
	}
	
	private void DeactivateStarterKitMenu(float delay)
	{
		MenuGlobals.menuAnimationTimer = 0.0f;
		MenuGlobals.menuButtonGlobalDelay = delay;
		MenuGlobals.isPanelStarterKitActive = false;
		MenuGlobals.menuGarbageCollectorTimer = 0.0f;
		
		panelStarterKit.MoveOut(false);
	}
	
	private void ActivateInfoMenu(float delay)
	{
		MenuGlobals.menuAnimationTimer = 0.0f;
		MenuGlobals.menuButtonGlobalDelay = delay;
		MenuGlobals.isPanelInfoActive = true;
		
		panelInfo.gameObject.SetActive(true);
		panelInfo.MoveIn(false);
	}
	
	private void DeactivateInfoMenu(float delay)
	{
		MenuGlobals.menuAnimationTimer = 0.0f;
		MenuGlobals.menuButtonGlobalDelay = delay;
		MenuGlobals.isPanelInfoActive = false;
		MenuGlobals.menuGarbageCollectorTimer = 0.0f;
		
		panelInfo.MoveOut(false);
	}
	
	/***************************/
	/***** BUTTON HANDLERS *****/
	/***************************/
	
	// Main Menu
	
	public void OnMainGarageClicked()
	{
		// Like the other gated handlers, this is ignored while the menu is animating.
		if (MenuGlobals.menuButtonMode != MenuButtonMode.Ready) return;
		
		// The high score is shown only above 10. For example, 12345 formats as 12,345 using the
		// current culture's group separator.
		if (Globals.playerStats.localMaxScore > 10)
		{
			lblHighScoreValue.text = String.Format("{0:#,###0}", Globals.playerStats.localMaxScore);
			MenuGlobals.menuButtonGlobalDelay = 0.6f;
			panelHighScore.MoveIn(false);
		}
		
		DeactivateMainMenu(0.0f);
		menuGarageManager.ActivateGarageMenu(MenuGlobals.menuButtonMoveOutTime);
		
		// Hide cached banner ad when not in menu
		TPAdmobManager.HideBanner();
		// The banner is hidden now and again 3 s later, in case it appears while the garage is
		// open.
		StartCoroutine(HideBannerLater());
	}
	
	IEnumerator HideBannerLater()
	{
		// Hiding is skipped if the player returned to the main menu within those 3 s.
		yield return new WaitForSeconds(3.0f);
		
		// Check if menu status has changed meantime
		if (MenuGlobals.menuState != MenuState.MainMenu)
		{
			TPAdmobManager.HideBanner();
		}
	}
	
	public void OnMainSettingsClicked()
	{
		if (MenuGlobals.menuButtonMode != MenuButtonMode.Ready) return;
		
		// Load slider values
		sldSettingsMusicScript.value = audioManager.MusicVolume;
		// Sliders are refreshed from the audio manager before the settings panel opens.
		sldSettingsSoundScript.value = audioManager.SfxVolume;
		
		DeactivateMainMenu(0.0f);
		ActivateSettingsMenu(0.0f);
    }
	
	public void OnMainMoreGamesClicked()
	{
		if (MenuGlobals.menuButtonMode != MenuButtonMode.Ready) return;
		
		// Stores the play count at which more-games was opened and saves it before showing the
		// list.
		Globals.playerActions.lastPlayCountWhenMoreAppsClicked = Globals.playerStats.lifetimePlayCount;
		SaveManager.SavePlayerActions();
		
		TPChartboostManager.ShowMoreApps();
	}
	
	public void OnMainQuadelorClicked()
	{
		if (MenuGlobals.menuButtonMode != MenuButtonMode.Ready) return;
		
		Application.OpenURL("market://details?id=com.quadelor.exampleapp");
	}
	
	public void OnMainLeaderboardClicked()
	{
		if (MenuGlobals.menuButtonMode != MenuButtonMode.Ready) return;
		
		TPGameServicesManager.ShowLeaderboards();
	}	
	
	public void OnMainAchievementsClicked()
	{
		if (MenuGlobals.menuButtonMode != MenuButtonMode.Ready) return;
		
		TPGameServicesManager.ShowAchievements();
	}
	
	public void OnMainInfoClicked()
	{
		if (MenuGlobals.menuButtonMode != MenuButtonMode.Ready) return;
		
		// Info is opened from the settings panel: settings move out, and info comes in after
		// menuButtonMoveOutTime.
		DeactivateSettingsMenu(0.0f);
		ActivateInfoMenu(MenuGlobals.menuButtonMoveOutTime);
    }
	
	public void OnMainStatsClicked()
	{
		if (MenuGlobals.menuButtonMode != MenuButtonMode.Ready) return;
    }
	
	public void OnMainGPSignInClicked()
	{
		if (MenuGlobals.menuButtonMode != MenuButtonMode.Ready) return;
		
		// The choice to connect at start is saved before signing in or out. The buttons change
		// only when Update's poll sees the new state.
		Globals.playerActions.tryToConnectGPGSAtStart = true;
		SaveManager.SavePlayerActions();
		
		TPGameServicesManager.AuthenticateGooglePlay();
	}
	
	public void OnMainGPSignOutClicked()
	{
		if (MenuGlobals.menuButtonMode != MenuButtonMode.Ready) return;
		
		Globals.playerActions.tryToConnectGPGSAtStart = false;
		SaveManager.SavePlayerActions();
		
		TPGameServicesManager.SignOutGooglePlay();
	}
	
	// Garage Menu
	
	public void OnGarageBackClicked()
	{
		if (MenuGlobals.menuButtonMode != MenuButtonMode.Ready)
        return;
		
		// Mirrors OnMainGarageClicked: the high-score panel moves out only if it was shown, that
		// is when the score is above 10.
		if (Globals.playerStats.localMaxScore > 10)
		{
			MenuGlobals.menuButtonGlobalDelay = 0.3f;
			panelHighScore.MoveOut(false);
		}

		// The selected plane and all game data are saved before returning to the main menu.
		SaveManager.SaveSelectedPlaneIndex();
		SaveManager.SaveAllGameData();
		
		menuGarageManager.DeactivateGarageMenu(0.0f);
		ActivateMainMenu(MenuGlobals.menuButtonMoveOutTime);
		
		// Show Top Banner. It could be hidden on Garage panel
		TPAdmobManager.ShowTopBanner(true);
	}
	
	// Controls Menu
	public void OnControlsCloseClicked()
	{
		if (MenuGlobals.menuButtonMode != MenuButtonMode.Ready) return;
		
		// Control settings are saved before the main menu returns.
		SaveManager.SaveSettings();
		SaveManager.SaveAllGameData();
		
		menuControlsManager.DeactivateControlsMenu(0.0f);
		ActivateMainMenu(0.0f);
	}
	
	// Settings
	public void OnSettingsCloseClicked()
	{
		if (MenuGlobals.menuButtonMode != MenuButtonMode.Ready) return;
		
		// Settings, language and all game data are saved before leaving settings.
		SaveManager.SaveSettings();
		SaveManager.SaveLanguage();
		SaveManager.SaveAllGameData();
		
		DeactivateTransparentBackground();
		DeactivateSettingsMenu(0.0f);
		ActivateMainMenu(0.0f);
	}
	
	public void OnSettingsMusicOnClicked()
	{
		if (MenuGlobals.menuButtonMode != MenuButtonMode.Ready) return;
		
		// The music-on button hides itself, shows music-off, mutes music and hides the volume
		// slider. The off handler reverses each step.
		btnSettingsMusicOn.SetActive(false);
		btnSettingsMusicOff.SetActive(true);
		audioManager.MusicMute = true;
		sldSettingsMusic.SetActive(false);
	}
	
	public void OnSettingsMusicOffClicked()
	{
		if (MenuGlobals.menuButtonMode != MenuButtonMode.Ready) return;
		
		btnSettingsMusicOn.SetActive(true);
		btnSettingsMusicOff.SetActive(false);
		audioManager.MusicMute = false;
		sldSettingsMusic.SetActive(true);
	}
	
	public void OnSettingsSoundOnClicked()
	{
		if (MenuGlobals.menuButtonMode != MenuButtonMode.Ready) return;
		
		btnSettingsSoundOn.SetActive(false);
		btnSettingsSoundOff.SetActive(true);
		audioManager.SfxMute = true;
		sldSettingsSound.SetActive(false);
	}
	
	public void OnSettingsSoundOffClicked()
	{
		if (MenuGlobals.menuButtonMode != MenuButtonMode.Ready) return;
		
		btnSettingsSoundOn.SetActive(true);
		btnSettingsSoundOff.SetActive(false);
		audioManager.SfxMute = false;
		sldSettingsSound.SetActive(true);
	}
	
	public void OnSettingsMusicSliderChange()
	{
		// Slider changes apply immediately; they are saved when the settings panel closes.
		audioManager.MusicVolume = sldSettingsMusicScript.value;
	}
	
	public void OnSettingsSoundSliderChange()
	{
		audioManager.SfxVolume = sldSettingsSoundScript.value;
	}
	
	public void OnSettingsGraphicsClicked()
	{
		graphicsClickedByUser = true;
	}
	
	public void OnSettingsGraphicsValueChanged()
	{
		if (graphicsClickedByUser)
		{
			// Any value other than Medium or High maps to Low. Quality is applied only when it
			// differs from the current setting.
			GraphicsQuality newGraphicsQuality = GraphicsQuality.Low;
			if (cbSettingsGraphicsPopupList.value == "Medium")
			{
				newGraphicsQuality = GraphicsQuality.Medium;
			}
			else if (cbSettingsGraphicsPopupList.value == "High")
			{
				newGraphicsQuality = GraphicsQuality.High;
			}
			if (Globals.graphicsQuality != newGraphicsQuality)
			{
				Globals.graphicsQuality = newGraphicsQuality;
				imgSettingsGraphicsHigh.SetActive(Globals.graphicsQuality == GraphicsQuality.High);
				imgSettingsGraphicsMedium.SetActive(Globals.graphicsQuality == GraphicsQuality.Medium);
				imgSettingsGraphicsLow.SetActive(Globals.graphicsQuality == GraphicsQuality.Low);
				Globals.AdjustGraphicsQuality();
			}
			graphicsClickedByUser = false;
		}
		
	}
	
	public void OnSettingsEnglishClicked()
	{
		// The English button is visible while English is current, so clicking it switches to
		// Turkish. The Turkish button does the reverse.
		Localization.instance.currentLanguage = "Turkish";
		UpdateSettingsLanguageButtons();
	}
	
	public void OnSettingsTurkishClicked()
	{
		Localization.instance.currentLanguage = "English";
		UpdateSettingsLanguageButtons();
	}
	
    public void OnSettingsControlsClicked()
	{
		if (MenuGlobals.menuButtonMode != MenuButtonMode.Ready) return;
		
		DeactivateSettingsMenu(0.0f);
		menuControlsManager.ActivateControlsMenu(MenuGlobals.menuButtonMoveOutTime);
    }
	
	public void OnSettingsImmersiveModeCheckedClicked()
	{
		// The checked button turns immersive mode off and swaps to the unchecked one; the handler
		// below does the reverse.
		Globals.isImmersiveModeOn = false;
		Globals.ApplyImmersiveMode();
		btnSettingsImmersiveChecked.SetActive(false);
		btnSettingsImmersiveUnchecked.SetActive(true);
	}
	
	public void OnSettingsImmersiveModeUncheckedClicked()
	{
		Globals.isImmersiveModeOn = true;
		Globals.ApplyImmersiveMode();
		btnSettingsImmersiveChecked.SetActive(true);
		btnSettingsImmersiveUnchecked.SetActive(false);
	}
	
	// Information dialog
	public void OnInfoVisitWebClicked()
	{
		Application.OpenURL("http://www.quadelor.example");
    }
	
	public void OnInfoVisitFacebookClicked()
	{
		Application.OpenURL("http://www.facebook.com/examplepage");
    }
	
	public void OnInfoVisitTwitterClicked()
	{
		Application.OpenURL("http://www.twitter.com/examplepage");
    }
	
	public void OnInfoCloseClicked()
	{
		if (MenuGlobals.menuButtonMode != MenuButtonMode.Ready) return;
		
		DeactivateInfoMenu(0.0f);
		ActivateMainMenu(0.0f);
	}
	
	// Starter Kit dialog
	public void OnStarterKitBuyClicked()
	{
		// Starts the purchase and shows a waiting box. OnPurchaseNonconsumableSuccess later
		// enables its OK button and lets it close.
		TPIAPManager.PurchaseNonconsumableProduct(TPIAPManager.starterkitStr);
		
		messageBoxManager.MoveIn(MessageBoxType.Info, LanguageHelper.GetPleaseWaitText(), LanguageHelper.GetMessageBoxOKText(), false, false, false);
	}
	
	public void OnStarterKitCloseClicked()
	{
		if (MenuGlobals.menuButtonMode != MenuButtonMode.Ready) return;
		
		SaveManager.SaveSettings();
		SaveManager.SaveLanguage();
		SaveManager.SaveAllGameData();
		
		DeactivateTransparentBackground();
		DeactivateStarterKitMenu(0.0f);
		ActivateMainMenu(0.0f);
	}
	
	/// <summary>
	/// Same steps as OnStarterKitCloseClicked but without the ready check, so the purchase callback
	/// can close the panel even during an animation.
	/// </summary>
	public void ForceCloseStarterKitMenu()
	{
		SaveManager.SaveSettings();
		SaveManager.SaveLanguage();
		SaveManager.SaveAllGameData();
		
		DeactivateTransparentBackground();
		DeactivateStarterKitMenu(0.0f);
		ActivateMainMenu(0.0f);
	}
	
    private void UpdateAirplanes()
	{			
		// Airplanes drop in only on a MainMenu to GarageMenu transition, and rise whenever the
		// state becomes MainMenu. Other transitions only record the new state.
		if (oldMenuState != MenuGlobals.menuState)
		{
			if (MenuGlobals.menuState == MenuState.MainMenu)
			{
				MoveAirplanesOut();
			}
			else if (MenuGlobals.menuState == MenuState.GarageMenu && oldMenuState == MenuState.MainMenu)
			{
				MoveAirplanesIn();
			}
		
			oldMenuState = MenuGlobals.menuState;
		}
	}
	
	private void MoveAirplanesIn()
	{
		// Tweens the planes' Y from 7 to 2 over 1.2 s, and iTween calls UpdateAirplaneTrans by
		// name with each value. Time scale is ignored when it is 0.9 or lower, so the move still
		// runs in slowed or paused time. easeOutBack overshoots past 2 before settling.
		iTween.ValueTo(gameObject, 
		iTween.Hash("from", 7.0f, "to", 2.0f, 
                    "delay", 0.0f, "time", 1.2f,
                    "ignoretimescale",  (Time.timeScale > 0.9f) ? false : true,
                    "easetype", iTween.EaseType.easeOutBack,
                    "onupdate", "UpdateAirplaneTrans"));
	}
	
	private void MoveAirplanesOut()
	{
		// Reverse move from 2 back to 7 over 1.0 s; easeInBack dips below 2 first.
		iTween.ValueTo(gameObject, 
		iTween.Hash("from", 2.0f, "to", 7.0f, 
                    "delay", 0.0f, "time", 1.0f,
                    "ignoretimescale",  (Time.timeScale > 0.9f) ? false : true,
                    "easetype", iTween.EaseType.easeInBack,
                    "onupdate", "UpdateAirplaneTrans"));
	}
	
	/// <summary>
	/// Sets only the Y of each plane, keeping the X spacing set in AwakeAirplanes.
	/// </summary>
	private void UpdateAirplaneTrans(float val)
	{
		foreach (Transform airplaneTrans in airplanes)
		{
			Vector3 newLocalPosition = airplaneTrans.localPosition;
			newLocalPosition.y = val;
			airplaneTrans.localPosition = newLocalPosition;
		}
	}
	
	/// <summary>
	/// Starter-kit purchase: unlocks the plane if still locked, adds 20,000 coins and 20 gems to
	/// both the total and lifetime counters, and removes ads permanently. It then saves, turns the
	/// waiting box into a success message and closes the panel.
	/// </summary>
	private void OnPurchaseNonconsumableSuccess(string productId)
	{
		if (productId == TPIAPManager.starterkitStr)
		{
			// Unlock starter kit airplane
			AirplanePrefs prefs = airplanePrefs[MenuGlobals.iap_StarterKitPlane_Index];
			if (prefs.isLocked)
			{
				prefs.isLocked = false;
				SaveManager.SavePlaneStats(MenuGlobals.iap_StarterKitPlane_Index);
			}
			
			// Reward user 20,000 coins
			Globals.playerStats.totalCoins += 20000;
			Globals.playerStats.lifetimeCoins += 20000;
			
			// Reward user 20 gems
			Globals.playerStats.totalGems += 20;
			Globals.playerStats.lifetimeGems += 20;

			// Remove ads
			Globals.playerStats.hasPermanentRemoveAds = true;
			
			SaveManager.SavePlayerStats();
			SaveManager.SaveAllGameData();
			
			messageBoxManager.SetMessage(LanguageHelper.GetUpgradePurchaseSuccessText());
			messageBoxManager.SetOKButtonActive(true);
			messageBoxManager.SetCanBeClosed(true);
			
			// Force closing starter kit menu
			ForceCloseStarterKitMenu();
		}
	}
	
	/// <summary>
	/// A restore grants the plane and ad removal but no coins or gems, and opens a new info box.
	/// </summary>
	private void OnPurchaseRestore(string productId)
	{
		if (productId == TPIAPManager.starterkitStr)
		{
			AirplanePrefs prefs = airplanePrefs[MenuGlobals.iap_StarterKitPlane_Index];
			if (prefs.isLocked)
			{
				prefs.isLocked = false;
				SaveManager.SavePlaneStats(MenuGlobals.iap_StarterKitPlane_Index);
			}
			
			// Remove ads
			Globals.playerStats.hasPermanentRemoveAds = true;
			
			SaveManager.SavePlayerStats();
			SaveManager.SaveAllGameData();
			
			messageBoxManager.MoveIn(MessageBoxType.Info, LanguageHelper.GetUpgradeRestoreSuccessText(), LanguageHelper.GetMessageBoxOKText(), false, true, false);
		}
	}
}
