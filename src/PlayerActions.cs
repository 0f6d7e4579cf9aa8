/*
 * Plain holder for the player's one-time popup flags and play-count markers; SaveConstants has
 * matching keys.
 */
using UnityEngine;

public class PlayerActions
{
	public bool tryToConnectGPGSAtStart = true;

	public bool everShownInitialControls = false;

	public bool everConnectedToFacebook = false;
	public bool facebookPopupDontShowClicked = false;
	public int lastPlayCountWhenFacebookPopup = 0;
	public bool everLikedFacebook = false;
	public bool everFollowedTwitter = false;

	public bool everShownGooglePlayPopup = false;
	public bool everRatedUs = false;
	public bool rateUsPopupDontShowClicked = false;
	public int lastPlayCountWhenRateUsPopup = 0;

	/// <summary>
	/// Games since the last interstitial; PopupAddManager compares it against its thresholds and
	/// resets it after showing an ad.
	/// </summary>
	public int gamesPlayedAfterLastAd = 0;
	public int lastPlayCountWhenMoreAppsClicked = 0;
}
