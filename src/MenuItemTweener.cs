using UnityEngine;

/// <summary>
/// Slides a menu panel between its scene position (in) and that position plus offset (out).
/// The panel starts out; MenuManager's garbage collector switches hidden panels off.
/// </summary>
public class MenuItemTweener : MonoBehaviour
{
	public Vector3 offset = new Vector3(0.0f, -400.0f, 0.0f);
	
	private Vector3 inPosition;
	private Vector3 outPosition;
	
	void Awake()
	{
		inPosition = transform.localPosition;
		outPosition = inPosition + offset;
		transform.localPosition = outPosition;
	}
	
	// instant: jump to the in-position without animation
	public void MoveIn(bool instant)
	{
		Move(inPosition, instant, iTween.EaseType.easeOutBack);
	}
	
	public void MoveOut(bool instant)
	{
		Move(outPosition, instant, iTween.EaseType.easeInBack);
	}
	
	private void Move(Vector3 target, bool instant, iTween.EaseType easeType)
	{
		iTween.Stop(gameObject);
		if (instant)
		{
			transform.localPosition = target;
			return;
		}
		// Real time, as the menu may run with timeScale 0.
		iTween.ValueTo(gameObject, iTween.Hash("from", transform.localPosition, "to", target,
			"time", MenuGlobals.menuButtonMoveOutTime, "delay", MenuGlobals.menuButtonGlobalDelay,
			"easetype", easeType, "onupdate", "UpdatePosition", "ignoretimescale", true));
	}
	
	private void UpdatePosition(Vector3 position)
	{
		transform.localPosition = position;
	}
}
