// Stand-in for an Android immersive-mode plug-in (hides the system bars): the setting is only
// kept in isImmersive for the host and tests to read.
using UnityEngine;

public class ImmersiveMode
{
	public static bool isImmersive;

	public static bool SupportsImmersive()
	{
		return true;
	}

	public static void SetImmersiveMode(bool on)
	{
		isImmersive = on;
		Debug.Log("ImmersiveMode: " + (on ? "on" : "off"));
	}

	public static void Reset()
	{
		isImmersive = false;
	}
}
