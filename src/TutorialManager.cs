using UnityEngine;

/// <summary>
/// Which one-time hints were already shown; stored by SaveManager under the keys of the same name.
/// </summary>
public class TutorialManager
{
	public bool shownPutFingerTutorial = false;
	public bool shownMoveHorizontalTutorial = false;
	public bool shownMoveVerticalTutorial = false;
	public bool shownTurnLeftTutorial = false;
	public bool shownTurnRightTutorial = false;
	public bool shownLowFuelTutorial = false;
	public bool shownFuelAheadTutorial = false;
	public bool shownLowHitPointTutorial = false;
	public bool shownLowArmorTutorial = false;
	public bool shownBossTutorial = false;
	public bool shownBossTutorial2 = false;
	public bool shownPowerUpTutorial = false;
	public bool shownPowerDownTutorial = false;
}
