using UnityEngine;

public class ScreenManager
{
	/// <summary>
	/// Mobile players run at 30 frames per second unless asked for more.
	/// </summary>
	public void InitializeScreen()
	{
		Application.targetFrameRate = 60;
	}
}
