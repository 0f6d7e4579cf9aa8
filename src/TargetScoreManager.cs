using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The scores shown in the social panel's high-score list, lowest first.
/// </summary>
public class TargetScoreManager
{
	public List<SocialFriend> targetScoreList = new List<SocialFriend>();
	public Texture defaultAvatarImage = new Texture2D(64, 64);

	/// <summary>
	/// Signed in: the friends and the player from the sign-in service, the player with at least
	/// the local best. Signed out: the player's local best alone.
	/// </summary>
	public void Reset()
	{
		targetScoreList = new List<SocialFriend>();

		if (TPFacebookManager.IsLoggedIn() && TPFacebookManager.fbFriendListFilled)
		{
			targetScoreList.AddRange(TPFacebookManager.fbFriendList);
			TPFacebookManager.myAvatar.Score = Mathf.Max(TPFacebookManager.myAvatar.Score, Globals.playerStats.localMaxScore);
			targetScoreList.Add(TPFacebookManager.myAvatar);
		}
		else
		{
			SocialFriend me = new SocialFriend();
			me.Name = LanguageHelper.GetYouText();
			me.Score = Globals.playerStats.localMaxScore;
			me.IsMe = true;
			targetScoreList.Add(me);
		}

		targetScoreList.Sort((a, b) => a.Score.CompareTo(b.Score));
	}
}
