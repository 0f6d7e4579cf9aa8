using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts each test from a fresh game: no objects, no saved data, the stand-ins signed out and
/// uncached, then boots through the host's own scene code.
/// </summary>
public static class World
{
	public static string prefsFile;

	public static void Fresh()
	{
		Player.Reset();
		Debug.logToConsole = false;
		prefsFile = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N") + ".json");
		PlayerPrefs.filePath = prefsFile;
		Application.systemLanguage = SystemLanguage.English;
		Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		Localization.instance.currentLanguage = "English";

		Globals.playerStats = new PlayerStats();
		Globals.playerActions = new PlayerActions();
		Globals.selectedPlane = new SelectedPlane();
		Globals.controlSettings = new ControlSettings();
		Globals.gameStats = new GameStats();
		Globals.tutorialManager = new TutorialManager();
		Globals.hintManager = new HintManager();
		Globals.targetScoreManager = new TargetScoreManager();
		Globals.gamesPlayed = 0;
		Globals.isCriticallyLowDevice = false;
		Globals.graphicsQuality = GraphicsQuality.Medium;
		Globals.isImmersiveModeOn = false;

		TPChartboostManager.Reset();
		TPAdmobManager.Reset();
		TPIAPManager.Reset();
		TPFacebookManager.Reset();
		TPGameServicesManager.Reset();
		ImmersiveMode.Reset();
	}

	/// <summary>
	/// A new run of the game on the saved data of the last one: the file stays, memory is fresh.
	/// </summary>
	public static void Restart()
	{
		string file = prefsFile;
		Fresh();
		prefsFile = file;
		PlayerPrefs.filePath = file;
		Scenes.Boot();
	}

	public static void Boot()
	{
		Fresh();
		Scenes.Boot();
	}

	public static void Menu()
	{
		Boot();
		Scenes.Menu();
		Player.Frames(120);
	}

	/// <summary>
	/// The way a player reaches the flight: the menu, the sign-in popup closed, the garage, Play.
	/// </summary>
	public static void PlayFromGarage()
	{
		Menu();
		Send("OnFacebookPopupCloseClicked");
		Send("OnMainGarageClicked");
		Send("OnGaragePlayClicked");
	}

	public static void Send(string method, object arg = null)
	{
		GameObject menuManager = GameObject.Find("Menu Manager");
		if (arg == null)
			menuManager.SendMessage(method);
		else
			menuManager.SendMessage(method, arg);
		// Buttons are ready again once the panels have moved.
		Player.Frames(90);
	}

	public static T Get<T>(string name) where T : Component
	{
		return GameObject.Find(name).GetComponent<T>();
	}
}
