/*
 * Slides the difficulty panel in and out and shrinks the initial-controls popup away. Each call
 * restarts the shared animation timer and sets the delay before buttons are ready again.
 */
using UnityEngine;

/// <summary>
/// Moves the difficulty panel in and out (between garage and flight) and closes the initial
/// controls panel.
/// </summary>
public class MenuDifficultyManager : MonoBehaviour
{
	private MenuItemTweener panelDifficulty;
	private MenuPopupTweener panelInitialControls;
	
	void Awake()
	{
		panelDifficulty = GameObject.Find("panelDifficulty").GetComponent<MenuItemTweener>();
		panelInitialControls = GameObject.Find("panelInitialControls").GetComponent<MenuPopupTweener>();
	}
	
	public void ActivateDifficultyMenu(float delay)
	{
		MenuGlobals.menuAnimationTimer = 0.0f;
		MenuGlobals.menuButtonGlobalDelay = delay;
		// Only activation changes menuState; deactivation leaves it as it is.
		MenuGlobals.menuState = MenuState.DifficultyMenu;
		
		panelDifficulty.MoveIn(false);
	}
	
	public void DeactivateDifficultyMenu(float delay)
	{
		MenuGlobals.menuAnimationTimer = 0.0f;
		MenuGlobals.menuButtonGlobalDelay = delay;
		
		panelDifficulty.MoveOut(false);
	}
	
	public void OnInitialControlsCloseClicked()
	{
		if (MenuGlobals.menuButtonMode != MenuButtonMode.Ready) return;
		
		MenuGlobals.menuAnimationTimer = 0.0f;
		MenuGlobals.menuButtonGlobalDelay = 0.0f;
		// Clearing the flag and resetting the timer lets MenuManager's garbage collector switch
		// the panel off once it has shrunk.
		MenuGlobals.isPanelInitialControlsActive = false;
		MenuGlobals.menuGarbageCollectorTimer = 0.0f;
		
		panelInitialControls.MoveOut(false);
	}
}
