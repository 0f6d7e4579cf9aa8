// Stand-in for the AdMob ad plug-in (interstitials and a top banner), not rebuilt: a request
// loads at once, showing only logs, and the banner's state is kept in bannerVisible.
using UnityEngine;

public static class TPAdmobManager
{
	public static bool hasInterstitial;
	public static bool bannerVisible;
	public static int interstitialsShown;

	// The game passes false; a request loads without showing.
	public static void RequestInterstitial(bool showAfterLoad)
	{
		hasInterstitial = true;
		Debug.Log("AdMob: interstitial loaded");
	}

	// Spelled as the game calls it.
	public static bool HasCachedInsterstitial()
	{
		return hasInterstitial;
	}

	public static void ShowInterstitial()
	{
		if (!hasInterstitial) return;
		hasInterstitial = false;
		interstitialsShown++;
		Debug.Log("AdMob: interstitial shown");
	}

	public static void ShowTopBanner(bool b)
	{
		bannerVisible = b;
		Debug.Log("AdMob: top banner " + (b ? "shown" : "hidden"));
	}

	public static void HideBanner()
	{
		bannerVisible = false;
		Debug.Log("AdMob: banner hidden");
	}

	public static void Reset()
	{
		hasInterstitial = false;
		bannerVisible = false;
		interstitialsShown = 0;
	}
}
