using UnityEngine;

/// <summary>
/// Remembers which hint was shown last, so the next start goes on from there.
/// </summary>
public class HintManager
{
	private int currentHintIndex = -1;

	public void SetLastHintIndex(int index)
	{
		currentHintIndex = index;
	}

	public int GetCurrentHintIndex()
	{
		return currentHintIndex;
	}
}
