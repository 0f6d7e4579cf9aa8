using UnityEngine;

/// <summary>
/// Game-wide state shared by both scenes. The saved parts are filled by SaveManager's Load methods
/// when "Main Manager" starts.
/// </summary>
public class Globals
{
	public static PlayerStats playerStats = new PlayerStats();
	public static PlayerActions playerActions = new PlayerActions();
	public static SelectedPlane selectedPlane = new SelectedPlane();
	public static ControlSettings controlSettings = new ControlSettings();
	public static GameStats gameStats = new GameStats();
	public static TutorialManager tutorialManager = new TutorialManager();
	public static HintManager hintManager = new HintManager();
	public static ScreenManager screenManager = new ScreenManager();
	public static TargetScoreManager targetScoreManager = new TargetScoreManager();

	// Games finished since the game started; PopupAddManager shows no ad before the first one.
	public static int gamesPlayed = 0;
	public static bool isCriticallyLowDevice = false;

	public static GraphicsQuality graphicsQuality = GraphicsQuality.Medium;
	public static bool isImmersiveModeOn = false;

	// Campaigns, recomputed by MenuManager on every fixed step
	public static bool hasAnyCampaign = false;
	public static bool hasStarterKitCampaign = false;
	public static bool hasDiscountCampaign = false;
	public static DiscountCampaignType discountCampaignType = DiscountCampaignType.DiscountSet3;

	public static bool isShowingFreeCoins = true;

	/// <summary>
	/// The engine's quality levels are ordered as GraphicsQuality: Low, Medium, High.
	/// </summary>
	public static void AdjustGraphicsQuality()
	{
		QualitySettings.SetQualityLevel((int)graphicsQuality);
	}

	public static void ApplyImmersiveMode()
	{
		ImmersiveMode.SetImmersiveMode(isImmersiveModeOn);
	}
}
