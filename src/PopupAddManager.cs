/*
 * Decides when to cache and show interstitial ads. Every method returns early on critically
 * low-end devices or when the player owns permanent ad removal. TPChartboostManager is tried
 * first, and TPAdmobManager is used only when Chartboost has nothing cached.
 */
using UnityEngine;

public class PopupAddManager
{
	public static void Init()
	{
		if(Globals.isCriticallyLowDevice)
			return;

		if(Globals.playerStats.hasPermanentRemoveAds)
			return;

		TPChartboostManager.CacheInterstitial(true);
	}

	public static void CacheCBInterstitial()
	{
		if(Globals.isCriticallyLowDevice)
			return;

		if(Globals.playerStats.hasPermanentRemoveAds)
			return;
		
		TPChartboostManager.CacheInterstitial(false);
	}

	public static void CacheAdmobInterstitial()
	{
		if(Globals.isCriticallyLowDevice)
			return;

		if(Globals.playerStats.hasPermanentRemoveAds)
			return;

		// An AdMob interstitial is requested only when Chartboost has none cached.
		if(!TPChartboostManager.HasCachedInterstitial())
			TPAdmobManager.RequestInterstitial(false);
	}

	/// <summary>
	/// Static, so it holds for the current app session only. It grows 1, 2, 3 after each in-game
	/// ad, so in-game ads need more than 1, then 2, then 3 games in between.
	/// </summary>
	private static int numGamesToBePlayedToShowAd = 1;

	public static void ShowPopupAd(PopupAddType adType)
	{
		if(Globals.isCriticallyLowDevice)
			return;

		if(Globals.playerStats.hasPermanentRemoveAds)
			return;

		// No ad is shown before the first game of the session.
		if(Globals.gamesPlayed == 0)
			return;

		bool showAd = false;

		// ILK OYUNSONRASI REKLAM, SONRASINDA OYUN ARASI REKLAM
		if(adType == PopupAddType.Regular && Globals.playerActions.gamesPlayedAfterLastAd > 0)
			showAd = true;
		else if(adType == PopupAddType.InGameAd &&
				Globals.playerActions.gamesPlayedAfterLastAd > numGamesToBePlayedToShowAd)
			showAd = true;

		// The counter resets only when an ad actually displays. The save runs whenever showAd is
		// true, even if neither network had an ad ready.
		if(showAd)
		{
			if (TPChartboostManager.HasCachedInterstitial())
			{
				TPChartboostManager.DisplayAd();
				Globals.playerActions.gamesPlayedAfterLastAd = 0;
				
				if(adType == PopupAddType.InGameAd)
					numGamesToBePlayedToShowAd = Mathf.Min(3, numGamesToBePlayedToShowAd + 1);
			}
			else if(TPAdmobManager.HasCachedInsterstitial())
			{
				TPAdmobManager.ShowInterstitial();
				Globals.playerActions.gamesPlayedAfterLastAd = 0;
				
				if(adType == PopupAddType.InGameAd)
					numGamesToBePlayedToShowAd = Mathf.Min(3, numGamesToBePlayedToShowAd + 1);
			}

			SaveManager.SavePlayerActions();
		}
	}
}
