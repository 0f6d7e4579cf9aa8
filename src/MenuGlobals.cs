using UnityEngine;

/// <summary>
/// Menu state shared by MenuManager, MenuGarageManager, MenuSocialManager and the menu parts.
/// </summary>
public class MenuGlobals
{
	public static MenuState menuState = MenuState.MainMenu;
	public static MenuButtonMode menuButtonMode = MenuButtonMode.Animating;
	public static GaragePanel activeGaragePanel = GaragePanel.None;

	// Timers in real seconds; buttons are ready 0.75 s plus menuButtonGlobalDelay after an animation starts.
	public static float menuAnimationTimer = 0.0f;
	public static float menuButtonGlobalDelay = 0.0f;
	public static float menuGarbageCollectorTimer = 0.0f;
	public static float menuButtonMoveOutTime = 0.5f;

	// A panel whose flag is false is switched off by MenuManager's garbage collector.
	public static bool isPanelSocialActive = false;
	public static bool isPanelStoreActive = false;
	public static bool isPanelCalibrationsActive = false;
	public static bool isPanelControlsActive = false;
	public static bool isPanelInitialControlsActive = false;
	public static bool isPanelFacebookAwardActive = false;
	public static bool isPanelFacebookPopupActive = false;
	public static bool isPanelGooglePlayPopupActive = false;
	public static bool isPanelRateUsPopupActive = false;
	public static bool isPanelLevelAwardActive = false;
	public static bool isPanelRankAwardActive = false;
	public static bool isPanelSettingsActive = false;
	public static bool isPanelStarterKitActive = false;
	public static bool isPanelInfoActive = false;
	public static bool isPanelPopupMenuActive = false;

	public static bool hasRateUsPopupShown = false;

	// Plane carousel: plane i sits at x = i * planeDistance, the camera looks at x + cameraXOffset.
	public static float planeDistance = 10.0f;
	public static float cameraXOffset = 0.0f;
	public static int planeCount = 0;

	// Positions in AirplaneManager.airplaneList of the planes sold in the store
	public static int iap_StarterKitPlane_Index = 2;
	public static int iap_Plane1_Index = 3;
	public static int iap_Plane2_Index = 4;
	public static int iap_Plane3_Index = 5;

	public static void ResetMenuGarbageCollector()
	{
		isPanelSocialActive = false;
		isPanelStoreActive = false;
		isPanelCalibrationsActive = false;
		isPanelControlsActive = false;
		isPanelInitialControlsActive = false;
		isPanelFacebookAwardActive = false;
		isPanelFacebookPopupActive = false;
		isPanelGooglePlayPopupActive = false;
		isPanelRateUsPopupActive = false;
		isPanelLevelAwardActive = false;
		isPanelRankAwardActive = false;
		isPanelSettingsActive = false;
		isPanelStarterKitActive = false;
		isPanelInfoActive = false;
		isPanelPopupMenuActive = false;
		menuGarbageCollectorTimer = 0.0f;
	}
}
