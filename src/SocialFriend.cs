using UnityEngine;

/// <summary>
/// One entry of the high-score list: a friend from the sign-in service, or the player.
/// </summary>
public class SocialFriend
{
	public string Name;
	public int Score;
	public Texture Image;
	public bool IsMe;
	public bool ImageLoaded;
}
