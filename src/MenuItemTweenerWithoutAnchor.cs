using UnityEngine;

/// <summary>
/// A MenuItemTweener for items that are not anchored to a screen edge; it always animates.
/// </summary>
public class MenuItemTweenerWithoutAnchor : MenuItemTweener
{
	public void MoveIn()
	{
		MoveIn(false);
	}
	
	public void MoveOut()
	{
		MoveOut(false);
	}
}
