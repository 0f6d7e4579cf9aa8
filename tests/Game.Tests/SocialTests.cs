/*
 * Drives the menu's social features through button messages: the sign-in popup and its timing, the
 * login reward, the high-score list, the rate-us popup and the store sign-in at start. NextStart
 * replays a quit and a relaunch on the saved file, while AfterGames reloads the menu in the same
 * run. Both first set the lifetime play count and flush it, and the popup rules read that count.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class SocialTests
{
	[Fact]
	public void SignInPopupShowsOnFirstRunThenEvery15GamesUntilDontShowIsTicked()
	{
		World.Menu();
		Assert.True(Obj("panelFacebookPopup").activeSelf);
		World.Send("OnFacebookPopupCloseClicked");
		// The close animation needs frames before the panel is actually turned off.
		Player.Frames(60);
		Assert.False(Obj("panelFacebookPopup").activeSelf);

		// After 15 games a new start shows the popup again. At 29 it stays hidden, at 30 it shows,
		// and once "don't show" is ticked, 45 no longer shows it.
		NextStart(15);
		Assert.True(Obj("panelFacebookPopup").activeSelf);
		World.Send("OnFacebookPopupCloseClicked");
		NextStart(29);
		Assert.False(Obj("panelFacebookPopup").activeSelf);
		NextStart(30);
		Assert.True(Obj("panelFacebookPopup").activeSelf);

		World.Send("OnFacebookPopupDontShowUncheckedClicked");
		World.Send("OnFacebookPopupCloseClicked");
		NextStart(45);
		Assert.False(Obj("panelFacebookPopup").activeSelf);
	}

	[Fact]
	public void FailedLoginIsToldAndPaysNothing()
	{
		World.Menu();
		// With no network the login fails, the failure text appears in the event label, and no
		// coins are paid.
		Application.internetReachability = NetworkReachability.NotReachable;
		World.Send("OnFacebookPopupCloseClicked");
		World.Send("OnMainGarageClicked");
		World.Send("OnGarageSocialClicked");
		World.Send("OnSocialFBLoginClicked");
		Assert.False(TPFacebookManager.IsLoggedIn());
		Assert.Equal("Login failed.", Obj("lblEventDisplayer").GetComponent<UILabel>().text);
		Assert.Equal(0, Globals.playerStats.totalCoins);
	}

	[Fact]
	public void SignInPopupLoginClosesItAndPaysTheReward()
	{
		World.Menu();
		// Logging in from the popup closes it, opens the award panel and pays 3000 coins.
		World.Send("OnFacebookPopupFBLoginRewardClicked");
		Player.Frames(60);

		Assert.False(Obj("panelFacebookPopup").activeSelf);
		Assert.True(Obj("panelFacebookAward").activeSelf);
		Assert.Equal(3000, Globals.playerStats.totalCoins);
	}

	[Fact]
	public void SocialPanelLoginPaysOnceAndLogoutOffersLoginAgain()
	{
		World.Menu();
		World.Send("OnFacebookPopupCloseClicked");
		World.Send("OnMainGarageClicked");
		World.Send("OnGarageSocialClicked");
		Assert.True(Obj("panelSocialFBLoginReward").activeInHierarchy);
		// While signed out, the list already holds the player's own highlighted row, named "You".
		Assert.Equal("You", Label(Rows()[0], "lblSocialFriendName"));
		Assert.NotEqual(Color.white, Child(Rows()[0], "imgSocialFriendBackground").GetComponent<UISprite>().color);

		World.Send("OnSocialFBLoginRewardClicked");
		Assert.Equal(3000, Globals.playerStats.totalCoins);
		Assert.True(Obj("panelFacebookAward").activeSelf);
		Assert.True(Obj("panelSocialFBInvite").activeInHierarchy);
		Assert.True(Obj("btnMainFBLogout").activeInHierarchy);
		World.Send("OnFacebookAwardCloseClicked");

		// Logging out brings back the plain login panel and keeps the player's row in the list.
		World.Send("OnSocialFBLogoutClicked");
		Assert.True(Obj("panelSocialFBLogin").activeInHierarchy);
		Assert.False(Obj("panelSocialFBInvite").activeSelf);
		Assert.Equal("You", Label(Rows()[0], "lblSocialFriendName"));

		// Logging in a second time pays nothing more, since coins stay at 3000, and shows no award
		// panel.
		World.Send("OnSocialFBLoginClicked");
		Player.Frames(60);
		Assert.Equal(3000, Globals.playerStats.totalCoins);
		Assert.False(Obj("panelFacebookAward").activeSelf);

		World.Send("OnGarageSocialCloseClicked");
		Player.Frames(60);
		Assert.False(Obj("panelSocial").activeSelf);
	}

	[Fact]
	public void SocialButtonsIgnoreClicksWhileThePanelIsStillMoving()
	{
		World.Menu();
		World.Send("OnFacebookPopupCloseClicked");
		World.Send("OnMainGarageClicked");
		// Sending directly, instead of through World.Send, skips the 90-frame wait. Five frames
		// later the panel is still sliding, so the reward click below must be ignored.
		GameObject.Find("Menu Manager").SendMessage("OnGarageSocialClicked");
		Player.Frames(5);
		World.Send("OnSocialFBLoginRewardClicked");

		Assert.False(TPFacebookManager.IsLoggedIn());
		Assert.Equal(0, Globals.playerStats.totalCoins);
	}

	[Fact]
	public void HighScoreListHoldsFriendsAndPlayerByScoreOwnEntryHighlighted()
	{
		World.Menu();
		Globals.playerStats.localMaxScore = 1200;
		TPFacebookManager.fbFriendList.Add(Friend("Ann", 500));
		TPFacebookManager.fbFriendList.Add(Friend("Bob", 2000));
		World.Send("OnFacebookPopupFBLoginRewardClicked");

		// Rows are sorted by on-screen height, top first, because their child order may differ
		// from the order shown.
		GameObject[] rows = Rows().OrderByDescending(r => r.transform.localPosition.y).ToArray();
		// Bob with 2000, the player with 1200 and Ann with 500 show that the list is ordered by
		// score.
		Assert.Equal(new[] { "Bob", "Me", "Ann" }, rows.Select(r => Label(r, "lblSocialFriendName")));
		// The score is shown with a group separator.
		Assert.Equal("1,200", Label(rows[1], "lblSocialFriendScore"));
		Assert.NotEqual(Color.white, Child(rows[1], "imgSocialFriendBackground").GetComponent<UISprite>().color);
		Assert.Equal(Color.white, Child(rows[0], "imgSocialFriendBackground").GetComponent<UISprite>().color);
		// Ann was given no picture, so her row shows the default avatar.
		Assert.Same(Globals.targetScoreManager.defaultAvatarImage, Child(rows[2], "imgSocialFriendAvatar").GetComponent<UITexture>().mainTexture);
	}

	[Fact]
	public void RateUsShowsEvery25GamesNotWithTheSignInPopupAndRateOpensTheStore()
	{
		World.Menu();
		AfterGames(25);
		// At 25 games the sign-in popup is open and rate-us is held back, so the two never show at
		// once.
		Assert.True(Obj("panelFacebookPopup").activeSelf);
		Assert.False(Obj("panelRateUsPopup").activeSelf);
		World.Send("OnFacebookPopupDontShowUncheckedClicked");

		AfterGames(26);
		Assert.True(Obj("panelRateUsPopup").activeSelf);
		World.Send("OnRateUsPopupRateClicked");
		// Rating opens the store page, and only once.
		Assert.Equal("market://details?id=com.example.game", Application.openedURLs.Single());

		AfterGames(60);
		// After rating, rate-us does not come back, even at 60 games.
		Assert.False(Obj("panelRateUsPopup").activeSelf);
	}

	[Fact]
	public void RateUsLaterWaitsAnother25GamesAndNeverStopsIt()
	{
		World.Menu();
		World.Send("OnFacebookPopupDontShowUncheckedClicked");
		AfterGames(25);
		World.Send("OnRateUsPopupLaterClicked");

		// Later pushes the next showing to 50: it is still hidden at 49 and shown at 50.
		AfterGames(49);
		Assert.False(Obj("panelRateUsPopup").activeSelf);
		AfterGames(50);
		Assert.True(Obj("panelRateUsPopup").activeSelf);
		World.Send("OnRateUsPopupNeverClicked");

		// After Never, rate-us stays away at 100 games, and the store was never opened.
		AfterGames(100);
		Assert.False(Obj("panelRateUsPopup").activeSelf);
		Assert.Empty(Application.openedURLs);
	}

	[Fact]
	public void StoreSignInAtStartStopsAfterAFailureAndGoesOnAfterASuccess()
	{
		World.Menu();
		Assert.True(TPGameServicesManager.IsGameServiceAvailable());
		Restart();
		Assert.True(TPGameServicesManager.IsGameServiceAvailable());

		World.Send("OnMainGPSignOutClicked");
		Application.internetReachability = NetworkReachability.NotReachable;
		World.Send("OnMainGPSignInClicked");
		// A sign-in that fails without network clears the flag that would try the store connection
		// at start, so the next run does not connect.
		Assert.False(Globals.playerActions.tryToConnectGPGSAtStart);
		Restart();
		Assert.False(TPGameServicesManager.IsGameServiceAvailable());
	}

	private static void NextStart(int playCount)
	{
		FinishGames(playCount);
		Restart();
	}

	/// <summary>
	/// The player quits (the engine saves PlayerPrefs) and starts the game again.
	/// </summary>
	private static void Restart()
	{
		// The new run keeps only the file, so anything not yet written to it would be lost.
		PlayerPrefs.Save();
		World.Restart();
		Scenes.Menu();
		Player.Frames(120);
	}

	/// <summary>
	/// A finished game counts itself and saves, then the menu scene loads again in the same run.
	/// </summary>
	private static void AfterGames(int playCount)
	{
		FinishGames(playCount);
		Scenes.Menu();
		Player.Frames(120);
	}

	private static void FinishGames(int playCount)
	{
		// Sets the lifetime count directly, in place of playing that many games, and then flushes
		// it.
		Globals.playerStats.lifetimePlayCount = playCount;
		SaveManager.SavePlayerStats();
		SaveManager.SaveAllGameData();
	}

	private static SocialFriend Friend(string name, int score)
	{
		SocialFriend friend = new SocialFriend();
		friend.Name = name;
		friend.Score = score;
		// Marked as loaded, so the list can draw the row without waiting for a picture.
		friend.ImageLoaded = true;
		return friend;
	}

	private static GameObject[] Rows()
	{
		Transform list = Obj("panelSocialHighScores").transform;
		return Enumerable.Range(0, list.childCount).Select(i => list.GetChild(i).gameObject).ToArray();
	}

	private static GameObject Child(GameObject row, string name)
	{
		return row.transform.FindChild(name).gameObject;
	}

	private static string Label(GameObject row, string name)
	{
		return Child(row, name).GetComponent<UILabel>().text;
	}

	private static GameObject Obj(string name)
	{
		// Searches every tracked scene object by name, including inactive panels that
		// GameObject.Find would not return.
		return Player.sceneObjects.First(o => o.name == name);
	}
}
