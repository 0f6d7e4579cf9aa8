/*
 * Shows and hides the controls popup and hides the calibration popup. Each call restarts the
 * shared animation timer and sets the delay before buttons become ready. Closing clears the
 * panel's active flag and resets the garbage-collector timer, so MenuManager can switch the shrunk
 * panel off afterwards.
 */
using UnityEngine;

/// <summary>
/// Opens and closes the controls panel (from settings) and closes the calibration panel.
/// </summary>
public class MenuControlsManager : MonoBehaviour
{
	private MenuPopupTweener panelControls;
	private MenuPopupTweener panelCalibration;
	
	void Awake()
	{
		panelControls = GameObject.Find("panelControls").GetComponent<MenuPopupTweener>();
		panelCalibration = GameObject.Find("panelCalibration").GetComponent<MenuPopupTweener>();
	}
	
	public void ActivateControlsMenu(float delay)
	{
		MenuGlobals.menuAnimationTimer = 0.0f;
		MenuGlobals.menuButtonGlobalDelay = delay;
		MenuGlobals.isPanelControlsActive = true;
		
		panelControls.gameObject.SetActive(true);
		panelControls.MoveIn(false);
	}
	
	public void DeactivateControlsMenu(float delay)
	{
		MenuGlobals.menuAnimationTimer = 0.0f;
		MenuGlobals.menuButtonGlobalDelay = delay;
		MenuGlobals.isPanelControlsActive = false;
		MenuGlobals.menuGarbageCollectorTimer = 0.0f;
		
		panelControls.MoveOut(false);
	}
	
	public void OnCalibrationCloseClicked()
	{
		// Clicks are ignored while a menu animation runs, so the popup cannot be closed halfway
		// through scaling.
		if (MenuGlobals.menuButtonMode != MenuButtonMode.Ready) return;
		
		MenuGlobals.menuAnimationTimer = 0.0f;
		MenuGlobals.menuButtonGlobalDelay = 0.0f;
		MenuGlobals.isPanelCalibrationsActive = false;
		MenuGlobals.menuGarbageCollectorTimer = 0.0f;
		
		panelCalibration.MoveOut(false);
	}
}
