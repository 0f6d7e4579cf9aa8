/*
 * Runs the social side of the main menu. It shows one of three Facebook panels (invite, login, or
 * login-with-reward) based on login state and history, builds the friend high-score rows, and
 * decides at startup whether to show the Facebook, Google Play or rate-us prompts. Awake caches
 * scene objects by name, hides them and subscribes to Facebook login events, and Start then picks
 * the panel and any popup. After a friend-list request, FixedUpdate polls until all avatars report
 * loaded and then rebuilds the rows once. State is shared through MenuGlobals and the persisted
 * counters in Globals.playerActions, and public click handlers return early unless
 * MenuGlobals.menuButtonMode is Ready.
 */
using UnityEngine;
using System.Collections.Generic;

public class MenuSocialManager : MonoBehaviour {
	
	/// <summary>
	/// Instantiated once per row by FillFriendList, which looks up children named
	/// lblSocialFriendName, lblSocialFriendScore, imgSocialFriendAvatar and
	/// imgSocialFriendBackground on each copy.
	/// </summary>
	public GameObject panelSocialFriendPrefab;
	
	private GameObject panelSocialFBInvite;
	private GameObject panelSocialFBLogin;
	private GameObject panelSocialFBLoginReward;
	private UIButton btnSocialFBLogout;
	private Transform panelSocialHighScoresTrans;
	
	/// <summary>
	/// True from the moment FillMeAndFriends is requested until FixedUpdate has rebuilt the rows
	/// with loaded avatars.
	/// </summary>
	private bool fbFriendsFilling;
	
	private UIPanel panelTransparency2;
	private MenuPopupTweener panelFacebookAward;
	private MenuPopupTweener panelFacebookPopup;
	private GameObject btnFacebookPopupDontShowChecked;
	private GameObject btnFacebookPopupDontShowUnchecked;
	
	/// <summary>
	/// Minimum number of lifetime plays between two automatic Facebook popups.
	/// </summary>
	private int facebookPopupShowFrequency = 15;
	
	/// <summary>
	/// Set during Start when Google Play authentication is started, so the rate-us popup is not
	/// opened in the same Start.
	/// </summary>
	private bool hasGooglePlayPopupShown;
	private MenuPopupTweener panelGooglePlayPopup;
	
	private MenuPopupTweener panelRateUsPopup;
	/// <summary>
	/// Minimum number of lifetime plays between two automatic rate-us popups.
	/// </summary>
	private int rateUsPopupShowFrequency = 25;
	
	private EventDisplayer eventDisplayer;
	private MenuManager menuManager;

	// The sole reason for Awake() existence is to initialize this component BEFORE the Start() method of other components.
	void Awake () {
		menuManager = GameObject.Find("Menu Manager").GetComponent<MenuManager>();
		eventDisplayer = GameObject.Find("Menu Manager").GetComponent<EventDisplayer>();
		
		// GameObject.Find returns only active objects, so every lookup here has to happen before
		// the SetActive(false) calls in this method, and the cached references are the only way
		// back to these objects afterwards.
		panelSocialFBInvite         = GameObject.Find("panelSocialFBInvite");
		panelSocialFBLogin          = GameObject.Find("panelSocialFBLogin");
		panelSocialFBLoginReward    = GameObject.Find("panelSocialFBLoginReward");
		btnSocialFBLogout           = GameObject.Find("btnMainFBLogout").GetComponent<UIButton>();
		panelSocialHighScoresTrans  = GameObject.Find("panelSocialHighScores").transform;
		panelTransparency2          = GameObject.Find("panelTransparency2").GetComponent<UIPanel>();	
		panelFacebookAward          = GameObject.Find("panelFacebookAward").GetComponent<MenuPopupTweener>();
        panelFacebookAward.gameObject.SetActive(false);
		panelFacebookPopup          = GameObject.Find("panelFacebookPopup").GetComponent<MenuPopupTweener>();
		btnFacebookPopupDontShowChecked = GameObject.Find("btnFacebookPopupDontShowChecked");
		btnFacebookPopupDontShowUnchecked = GameObject.Find("btnFacebookPopupDontShowUnchecked");
		btnFacebookPopupDontShowChecked.SetActive(false);
		btnFacebookPopupDontShowUnchecked.SetActive(false);
        panelFacebookPopup.gameObject.SetActive(false);
		panelGooglePlayPopup		= GameObject.Find("panelGooglePlayPopup").GetComponent<MenuPopupTweener>();
        panelGooglePlayPopup.gameObject.SetActive(false);
		panelRateUsPopup		= GameObject.Find("panelRateUsPopup").GetComponent<MenuPopupTweener>();
        panelRateUsPopup.gameObject.SetActive(false);
		
		// The rows are built here from whatever the target score manager holds, before any
		// Facebook data is requested; they are rebuilt later when friends and avatars arrive.
		FillFriendList();
		
		panelSocialFBInvite.SetActive(false);
		panelSocialFBLogin.SetActive(false);
		panelSocialFBLoginReward.SetActive(false);
		btnSocialFBLogout.gameObject.SetActive(false);
		
		// The handlers are added after ClearAllEvents, so clearing does not remove them; OnDestroy
		// removes them again.
		TPFacebookManager.ClearAllEvents();
		TPFacebookManager.fbLoggedIn += OnFacebookLoggedIn;
		TPFacebookManager.fbLoginFailed += OnFacebookLoginFailed;
	}
	
	/// <summary>
	/// Also removes the game-services handlers, which are added in Start rather than Awake.
	/// </summary>
	void OnDestroy()
	{
		TPFacebookManager.fbLoggedIn -= OnFacebookLoggedIn;
		TPFacebookManager.fbLoginFailed -= OnFacebookLoginFailed;
		
		TPGameServicesManager.authSuccess -= OnGPGSAuthSuccess;
		TPGameServicesManager.authFail -= OnGPGSAuthFail;
	}
	
	// Use this for initialization
	void Start () {
		// Set only when the Facebook popup opens, and used further down to stop the rate-us popup
		// from opening on top of it.
		bool isRateUsShown = false;
		
		if (TPFacebookManager.IsLoggedIn() == true)
		{
			panelSocialFBInvite.SetActive(true);
			
			btnSocialFBLogout.gameObject.SetActive(true);
			// If we already have logged in, try to fill the friendlist if it's not already filled.
			if (TPFacebookManager.fbFriendListFilled == false) {
				TPFacebookManager.FillMeAndFriends();
				fbFriendsFilling = true;
			}
		}
		else if (Globals.playerActions.everConnectedToFacebook == true)
		{
			panelSocialFBLogin.SetActive(true);
		}
		else
		{
			panelSocialFBLoginReward.SetActive(true);
			// A player with zero plays always gets the popup unless "don't show" was ticked.
			// Otherwise the gap since the last popup must reach facebookPopupShowFrequency: with
			// 40 plays and the last popup at 20, the gap is 20 ≥ 15 and the popup shows; with the
			// last popup at 30, the gap is 10 and it does not.
			if (Globals.playerActions.facebookPopupDontShowClicked == false && (Globals.playerStats.lifetimePlayCount == 0 || Globals.playerStats.lifetimePlayCount - Globals.playerActions.lastPlayCountWhenFacebookPopup >= facebookPopupShowFrequency)) {
                panelFacebookPopup.gameObject.SetActive(true);
				btnFacebookPopupDontShowUnchecked.SetActive(true);
				btnFacebookPopupDontShowChecked.SetActive(false);
				menuManager.ActivateTransparentBackground();
				MenuGlobals.menuButtonGlobalDelay = 0;
				MenuGlobals.isPanelFacebookPopupActive = true;
				panelFacebookPopup.MoveIn();
				isRateUsShown = true;
				// Storing the current count and saving it at once restarts the 15-play wait, even
				// if the menu is left without closing the popup.
				Globals.playerActions.lastPlayCountWhenFacebookPopup = Globals.playerStats.lifetimePlayCount;
				SaveManager.SavePlayerActions();
			}
		}
		
		TPGameServicesManager.ClearAllEvents();
		TPGameServicesManager.authSuccess += OnGPGSAuthSuccess;
		TPGameServicesManager.authFail += OnGPGSAuthFail;
		// tryToConnectGPGSAtStart is flipped by the auth callbacks below, so one failed attempt
		// stops automatic authentication on later starts until an authentication succeeds.
		if (TPGameServicesManager.IsGameServiceAvailable() == false && Globals.playerActions.tryToConnectGPGSAtStart) {
			ShowGooglePlayPopup();
		}
		
		// Reset on every Start, so the flag only reports a popup opened in this menu visit.
		MenuGlobals.hasRateUsPopupShown = false;
        // Unlike the Facebook popup, there is no zero-play exception. For example, with 60 plays
        // and the last popup at 30, the gap is 30 ≥ 25 and the popup shows, provided the Facebook
        // popup was not opened and authentication was not started above.
        if (isRateUsShown == false && hasGooglePlayPopupShown == false && Globals.playerActions.everRatedUs == false && Globals.playerActions.rateUsPopupDontShowClicked == false && Globals.playerStats.lifetimePlayCount - Globals.playerActions.lastPlayCountWhenRateUsPopup >= rateUsPopupShowFrequency) {
            MenuGlobals.hasRateUsPopupShown = true;
            ShowRateUsPopup();
        }
	}
	
	void FixedUpdate ()
	{
		// Polls each fixed step while a friend-list request is pending. Rows are rebuilt only once
		// every image is ready, so avatars never appear half-loaded.
		if (fbFriendsFilling == true) {
			bool readyToFillFriendList = true;
			// Check if all of the friend images are loaded to show them when filling the friendlist.
			foreach (SocialFriend friend in TPFacebookManager.fbFriendList) {
				if (friend.ImageLoaded == false) {
					readyToFillFriendList = false;
					break;
				}
			}
			
			// The player's own avatar must be loaded as well as every friend's.
			readyToFillFriendList = readyToFillFriendList && TPFacebookManager.myAvatar.ImageLoaded;
			
			if (readyToFillFriendList == true) {
				FillFriendList();
				fbFriendsFilling = false;
			}
		}
	}
	
	/// <summary>
	/// Closes the popup and then hands off to OnSocialFBLoginRewardClicked. That method checks the
	/// Ready mode again and starts a login only when not already logged in.
	/// </summary>
	public void OnFacebookPopupFBLoginRewardClicked() {
		if (MenuGlobals.menuButtonMode != MenuButtonMode.Ready)
			return;
		
		MenuGlobals.menuAnimationTimer = 0;
		menuManager.DeactivateTransparentBackground();
		MenuGlobals.menuButtonGlobalDelay = 0;
		MenuGlobals.isPanelFacebookPopupActive = false;
		MenuGlobals.menuGarbageCollectorTimer = 0;
		panelFacebookPopup.MoveOut();
		OnSocialFBLoginRewardClicked();
		SaveManager.SavePlayerActions();
	}
	
	/// <summary>
	/// Closing does not touch facebookPopupDontShowClicked, so the popup comes back after another
	/// facebookPopupShowFrequency plays unless the checkbox was ticked.
	/// </summary>
	public void OnFacebookPopupCloseClicked() {
		if (MenuGlobals.menuButtonMode != MenuButtonMode.Ready)
			return;
		
		MenuGlobals.menuAnimationTimer = 0;
		menuManager.DeactivateTransparentBackground();
		MenuGlobals.menuButtonGlobalDelay = 0;
		MenuGlobals.isPanelFacebookPopupActive = false;
		MenuGlobals.menuGarbageCollectorTimer = 0;
		panelFacebookPopup.MoveOut();
		SaveManager.SavePlayerActions();
	}
	
	/// <summary>
	/// Exactly one of the two checkbox buttons is visible at a time. Clicking the checked one
	/// clears the flag and swaps in the unchecked one, and the handler below does the reverse.
	/// </summary>
	public void OnFacebookPopupDontShowCheckedClicked() {
		Globals.playerActions.facebookPopupDontShowClicked = false;
		btnFacebookPopupDontShowUnchecked.SetActive(true);
		btnFacebookPopupDontShowChecked.SetActive(false);
		SaveManager.SavePlayerActions();
	}
	
	public void OnFacebookPopupDontShowUncheckedClicked() {
		Globals.playerActions.facebookPopupDontShowClicked = true;
		btnFacebookPopupDontShowUnchecked.SetActive(false);
		btnFacebookPopupDontShowChecked.SetActive(true);
		SaveManager.SavePlayerActions();
	}
	
	public void OnSocialFBInviteClicked() {
		if (MenuGlobals.menuButtonMode != MenuButtonMode.Ready)
			return;
		
		MenuGlobals.menuAnimationTimer = 0;
		TPFacebookManager.InviteFriendsToGame(LanguageHelper.GetFBInviteFriendsTitleText(), LanguageHelper.GetFBInviteFriendsMessageText());
	}
	
	public void OnSocialFBLoginClicked() {
		if (MenuGlobals.menuButtonMode != MenuButtonMode.Ready)
			return;
		
		MenuGlobals.menuAnimationTimer = 0;
		
		if (TPFacebookManager.IsLoggedIn() == false) {
			TPFacebookManager.Login();
		}
	}
	
	public void OnSocialFBLoginRewardClicked() {
		if (MenuGlobals.menuButtonMode != MenuButtonMode.Ready)
			return;
		
		MenuGlobals.menuAnimationTimer = 0;
		 
		if (TPFacebookManager.IsLoggedIn() == false) {
			TPFacebookManager.Login();
		}
	}
	
	/// <summary>
	/// Rebuilds the rows after logging out and switches to the plain login panel, not the reward
	/// panel, regardless of history.
	/// </summary>
	public void OnSocialFBLogoutClicked() {
		if (MenuGlobals.menuButtonMode != MenuButtonMode.Ready)
			return;
		
		MenuGlobals.menuAnimationTimer = 0;
		
		TPFacebookManager.Logout ();
		FillFriendList();
		
		panelSocialFBLogin.SetActive(true);
		panelSocialFBLoginReward.SetActive(false);
		panelSocialFBInvite.SetActive(false);
		btnSocialFBLogout.gameObject.SetActive(false);
		
		eventDisplayer.DisplayEvent(LanguageHelper.GetFBLogoutInfoText(), EventDisplayType.InfoEvent);
	}
	
	/// <summary>
	/// Raised through TPFacebookManager.fbLoggedIn. It switches the panels to the logged-in layout
	/// and grants a one-time reward.
	/// </summary>
	public void OnFacebookLoggedIn ()
	{
		panelSocialFBLogin.SetActive(false);
		panelSocialFBLoginReward.SetActive(false);
		panelSocialFBInvite.SetActive(true);
		btnSocialFBLogout.gameObject.SetActive(true);
		// everConnectedToFacebook guards the 3000-coin reward, so later logins skip it. Because
		// the flag is saved with the coins, the reward is not paid twice across restarts.
		if (Globals.playerActions.everConnectedToFacebook == false) {
			Globals.playerStats.totalCoins += 3000;
			Globals.playerStats.lifetimeCoins += 3000;
			Globals.playerActions.everConnectedToFacebook = true;
			SaveManager.SavePlayerStats();
			SaveManager.SavePlayerActions();
			SaveManager.SaveAllGameData();
			// The award popup uses panelTransparency2 rather than the menu manager's background,
			// and OnFacebookAwardCloseClicked hides it again.
			BringTransparentPanelFront();
			MenuGlobals.menuButtonGlobalDelay = 0;
			MenuGlobals.isPanelFacebookAwardActive = true;
			panelFacebookAward.gameObject.SetActive(true);
			panelFacebookAward.MoveIn();
		}
		eventDisplayer.DisplayEvent(LanguageHelper.GetFBLoginInfoText(), EventDisplayType.InfoEvent);
		
		// Same pending-fill request as in Start. FixedUpdate finishes the job once the images
		// load.
		if (TPFacebookManager.fbFriendListFilled == false) {
			TPFacebookManager.FillMeAndFriends();
			fbFriendsFilling = true;
		}
	}
	
	public void OnFacebookLoginFailed ()
	{
		eventDisplayer.DisplayEvent (LanguageHelper.GetFBLoginFailedInfoText (), EventDisplayType.InfoEvent);
	}
	
	public void OnFacebookAwardCloseClicked() {
		if (MenuGlobals.menuButtonMode != MenuButtonMode.Ready)
			return;
		
		MenuGlobals.menuAnimationTimer = 0;
		SendTransparentPanelBack();
		MenuGlobals.menuButtonGlobalDelay = 0;
		MenuGlobals.isPanelFacebookAwardActive = false;
		MenuGlobals.menuGarbageCollectorTimer = 0;
		panelFacebookAward.MoveOut();
	}
	
	/* ADDITIONAL METHODS */
	
	private void FillFriendList() {
		// Reset runs before reading targetScoreList, so the rows reflect the manager's current
		// data.
		Globals.targetScoreManager.Reset();
		
		// The existing rows are gathered first and then destroyed, leaving the container ready for
		// a fresh set.
		List<GameObject> childObjects = new List<GameObject> ();
		for (int i = 0; i < panelSocialHighScoresTrans.childCount; i++) {
			childObjects.Add(panelSocialHighScoresTrans.GetChild(i).gameObject);
		}
		
		foreach (GameObject child in childObjects) {
			Destroy(child);
		}
		
		List<SocialFriend> targetScoreList = Globals.targetScoreManager.targetScoreList;
		
		// This will be useful when there's only one friend, so we'll put that one lower in the list.
		for (int i = 0; i < targetScoreList.Count; i++) {
			// Rows are placed in reverse order, 100 units apart. With three entries, i = 0 gets
			// rowIndex 2 at y = 165 − 200 = −35, and i = 2 gets rowIndex 0 at y = 165; a single
			// entry sits at y = 165.
			int rowIndex = targetScoreList.Count - i - 1;
			GameObject newFriend = (GameObject)(Instantiate(panelSocialFriendPrefab));
			Transform moveItemTransform = newFriend.transform;
			// Parenting happens before localPosition and localScale are set, so those values are
			// taken relative to panelSocialHighScores.
			moveItemTransform.parent = panelSocialHighScoresTrans;
			moveItemTransform.localPosition = new Vector3(300, 165 - (100 * rowIndex), 0f);
			moveItemTransform.localScale = new Vector3(1f, 1f, 1f);
			
			moveItemTransform.FindChild("lblSocialFriendName").GetComponent<UILabel>().text = targetScoreList[i].Name;
			// The "#,###0" format groups thousands, turning 12345 into "12,345" and 0 into "0".
			moveItemTransform.FindChild("lblSocialFriendScore").GetComponent<UILabel>().text = string.Format("{0:#,###0}", targetScoreList[i].Score);
			// Friends without a downloaded image fall back to the shared default avatar.
			moveItemTransform.FindChild("imgSocialFriendAvatar").GetComponent<UITexture>().mainTexture = targetScoreList[i].Image == null ? Globals.targetScoreManager.defaultAvatarImage : targetScoreList[i].Image;
			// Only the player's own row gets the tinted background; the other rows keep the prefab
			// colour.
			if (targetScoreList[i].IsMe)
				moveItemTransform.FindChild("imgSocialFriendBackground").GetComponent<UISprite>().color = new Color(112 / 255.0f, 23 / 255.0f, 12 / 255.0f, 227 / 255.0f);
		}
	}
	
	private void BringTransparentPanelFront() {
		panelTransparency2.gameObject.SetActive (true);
	}
	
	private void SendTransparentPanelBack() {
		panelTransparency2.gameObject.SetActive (false);
	}
	
	/// <summary>
	/// Starts Google Play authentication directly without opening panelGooglePlayPopup, and records
	/// that this happened for the rate-us check in Start.
	/// </summary>
	private void ShowGooglePlayPopup()
	{
		TPGameServicesManager.AuthenticateGooglePlay();
		hasGooglePlayPopupShown = true;
	}
	
	/// <summary>
	/// Closes the panel and retries authentication. The outcome returns through OnGPGSAuthSuccess
	/// or OnGPGSAuthFail, which update tryToConnectGPGSAtStart.
	/// </summary>
	public void OnGooglePlayPopupSignInClicked() {
		if (MenuGlobals.menuButtonMode != MenuButtonMode.Ready)
			return;
		
		MenuGlobals.menuAnimationTimer = 0;
		menuManager.DeactivateTransparentBackground();
		MenuGlobals.menuButtonGlobalDelay = 0;
		MenuGlobals.isPanelGooglePlayPopupActive = false;
		MenuGlobals.menuGarbageCollectorTimer = 0;
		panelGooglePlayPopup.MoveOut();
		
		TPGameServicesManager.AuthenticateGooglePlay();
	}
	
	public void OnGooglePlayPopupLaterClicked() {
		if (MenuGlobals.menuButtonMode != MenuButtonMode.Ready)
			return;
		
		MenuGlobals.menuAnimationTimer = 0;
		menuManager.DeactivateTransparentBackground();
		MenuGlobals.menuButtonGlobalDelay = 0;
		MenuGlobals.isPanelGooglePlayPopupActive = false;
		MenuGlobals.menuGarbageCollectorTimer = 0;
		panelGooglePlayPopup.MoveOut();
	}
	
	/// <summary>
	/// Saves the current play count, so the next automatic rate-us popup needs another
	/// rateUsPopupShowFrequency plays.
	/// </summary>
	private void ShowRateUsPopup() {
        panelRateUsPopup.gameObject.SetActive(true);
		menuManager.ActivateTransparentBackground();
		MenuGlobals.menuButtonGlobalDelay = 0;
		MenuGlobals.isPanelRateUsPopupActive = true;
		panelRateUsPopup.MoveIn();
		Globals.playerActions.lastPlayCountWhenRateUsPopup = Globals.playerStats.lifetimePlayCount;
		SaveManager.SavePlayerActions();
	}
	
	/// <summary>
	/// Leaves every flag unchanged, so the popup returns once the play gap is reached again.
	/// </summary>
	public void OnRateUsPopupLaterClicked() {
		if (MenuGlobals.menuButtonMode != MenuButtonMode.Ready)
			return;
		
		MenuGlobals.menuAnimationTimer = 0;
		menuManager.DeactivateTransparentBackground();
		MenuGlobals.menuButtonGlobalDelay = 0;
		MenuGlobals.isPanelRateUsPopupActive = false;
		MenuGlobals.menuGarbageCollectorTimer = 0;
		panelRateUsPopup.MoveOut();
		SaveManager.SavePlayerActions();
	}
	
	/// <summary>
	/// Setting rateUsPopupDontShowClicked blocks the rate-us popup in every later Start.
	/// </summary>
	public void OnRateUsPopupNeverClicked() {
		if (MenuGlobals.menuButtonMode != MenuButtonMode.Ready)
			return;
		
		MenuGlobals.menuAnimationTimer = 0;
		menuManager.DeactivateTransparentBackground();
		MenuGlobals.menuButtonGlobalDelay = 0;
		MenuGlobals.isPanelRateUsPopupActive = false;
		MenuGlobals.menuGarbageCollectorTimer = 0;
		panelRateUsPopup.MoveOut();
		Globals.playerActions.rateUsPopupDontShowClicked = true;
		SaveManager.SavePlayerActions();
	}
	
	/// <summary>
	/// everRatedUs is set and saved before the store page opens, so the popup is never offered
	/// again, even if the player leaves the app here.
	/// </summary>
	public void OnRateUsPopupRateClicked() {
		if (MenuGlobals.menuButtonMode != MenuButtonMode.Ready)
			return;
		
		MenuGlobals.menuAnimationTimer = 0;
		menuManager.DeactivateTransparentBackground();
		MenuGlobals.menuButtonGlobalDelay = 0;
		MenuGlobals.isPanelRateUsPopupActive = false;
		MenuGlobals.menuGarbageCollectorTimer = 0;
		panelRateUsPopup.MoveOut();
		
		Globals.playerActions.everRatedUs = true;
		SaveManager.SavePlayerActions();
		Application.OpenURL ("market://details?id=com.example.game");
	}
	
	/// <summary>
	/// Stops Start from trying automatic authentication on the next launch.
	/// </summary>
	private void OnGPGSAuthFail ()
	{
		Globals.playerActions.tryToConnectGPGSAtStart = false;
		SaveManager.SavePlayerActions();
	}
	
	/// <summary>
	/// Re-enables automatic authentication at the next Start.
	/// </summary>
	private void OnGPGSAuthSuccess ()
	{
		Globals.playerActions.tryToConnectGPGSAtStart = true;
		SaveManager.SavePlayerActions();
	}
}
