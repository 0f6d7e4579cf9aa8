// Stand-in for the store game-services plug-in (sign-in, leaderboards, achievements), not
// rebuilt: signing in succeeds unless the device is offline, when it fails; the screens only log.
using System;
using UnityEngine;

public static class TPGameServicesManager
{
	public static Action authSuccess;
	public static Action authFail;

	static bool signedIn;

	public static void AuthenticateGooglePlay()
	{
		if (Application.internetReachability == NetworkReachability.NotReachable)
		{
			Debug.Log("GameServices: sign-in failed, no connection");
			if (authFail != null) authFail();
			return;
		}
		signedIn = true;
		Debug.Log("GameServices: signed in");
		if (authSuccess != null) authSuccess();
	}

	// The other platform's service: not on this device.
	public static void AuthenticateGameCenter()
	{
		Debug.Log("GameServices: Game Center is not on this platform");
	}

	public static bool IsGameServiceAvailable()
	{
		return signedIn;
	}

	public static void SignOutGooglePlay()
	{
		signedIn = false;
		Debug.Log("GameServices: signed out");
	}

	public static void ShowLeaderboards()
	{
		Debug.Log("GameServices: leaderboards shown");
	}

	public static void ShowAchievements()
	{
		Debug.Log("GameServices: achievements shown");
	}

	public static void ClearAllEvents()
	{
		authSuccess = null;
		authFail = null;
	}

	public static void Reset()
	{
		ClearAllEvents();
		signedIn = false;
	}
}
