// Stand-in for the Chartboost ad plug-in (interstitials and a more-apps page), not rebuilt:
// caching succeeds at once and showing only logs, so the game's ad flow runs without a network.
using System;
using UnityEngine;

public static class TPChartboostManager
{
	public static Action moreAppsCached;

	public static bool hasInterstitial;
	public static bool hasMoreApps;
	public static int interstitialsShown;
	public static int moreAppsShown;

	// The flag tells the first request of a run from later ones; both cache the same way here.
	public static void CacheInterstitial(bool atStartup)
	{
		hasInterstitial = true;
		Debug.Log("Chartboost: interstitial cached");
	}

	public static bool HasCachedInterstitial()
	{
		return hasInterstitial;
	}

	public static void DisplayAd()
	{
		if (!hasInterstitial) return;
		hasInterstitial = false;
		interstitialsShown++;
		Debug.Log("Chartboost: interstitial shown");
	}

	public static void CacheMoreApps()
	{
		hasMoreApps = true;
		Debug.Log("Chartboost: more apps cached");
		if (moreAppsCached != null) moreAppsCached();
	}

	public static bool IsMoreAppsCached()
	{
		return hasMoreApps;
	}

	public static void ShowMoreApps()
	{
		hasMoreApps = false;
		moreAppsShown++;
		Debug.Log("Chartboost: more apps shown");
	}

	public static void ClearAllEvents()
	{
		moreAppsCached = null;
	}

	public static void Reset()
	{
		ClearAllEvents();
		hasInterstitial = false;
		hasMoreApps = false;
		interstitialsShown = 0;
		moreAppsShown = 0;
	}
}
