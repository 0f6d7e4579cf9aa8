// Stand-in for the social sign-in plug-in (sign-in, the player's avatar and friend list,
// invites), not rebuilt: signing in succeeds as the local player unless the device is offline,
// when it fails; the service knows no friends (test code may add some to fbFriendList).
using System;
using System.Collections.Generic;
using UnityEngine;

public static class TPFacebookManager
{
	public static Action fbLoggedIn;
	public static Action fbLoginFailed;

	public static List<SocialFriend> fbFriendList = new List<SocialFriend>();
	public static SocialFriend myAvatar = new SocialFriend();
	public static bool fbFriendListFilled;

	static bool isLoggedIn;

	public static bool IsLoggedIn()
	{
		return isLoggedIn;
	}

	public static void Login()
	{
		if (Application.internetReachability == NetworkReachability.NotReachable)
		{
			Debug.Log("Social: sign-in failed, no connection");
			if (fbLoginFailed != null) fbLoginFailed();
			return;
		}
		isLoggedIn = true;
		Debug.Log("Social: signed in as the local player");
		if (fbLoggedIn != null) fbLoggedIn();
	}

	public static void Logout()
	{
		isLoggedIn = false;
		fbFriendList.Clear();
		myAvatar = new SocialFriend();
		fbFriendListFilled = false;
		Debug.Log("Social: signed out");
	}

	public static void FillMeAndFriends()
	{
		SocialFriend me = new SocialFriend();
		me.Name = "Me";
		me.Score = 0;
		me.IsMe = true;
		me.Image = new Texture2D(50, 50);
		me.ImageLoaded = true;
		myAvatar = me;
		fbFriendListFilled = true;
		Debug.Log("Social: player and " + fbFriendList.Count + " friends filled");
	}

	public static void InviteFriendsToGame(string title, string message)
	{
		Debug.Log("Social: invite sent: " + title + " / " + message);
	}

	public static void ClearAllEvents()
	{
		fbLoggedIn = null;
		fbLoginFailed = null;
	}

	public static void Reset()
	{
		ClearAllEvents();
		Logout();
	}
}
