using UnityEngine;

/// <summary>
/// Grows a popup from scale 0 to 1 and shrinks it back. The popup starts shrunk; whoever shows it
/// switches its object on first.
/// </summary>
public class MenuPopupTweener : MonoBehaviour
{
	void Awake()
	{
		transform.localScale = Vector3.zero;
	}
	
	public void MoveIn()
	{
		MoveIn(false);
	}
	
	// instant: jump to full size without animation
	public void MoveIn(bool instant)
	{
		Scale(1.0f, instant, iTween.EaseType.easeOutBack);
	}
	
	public void MoveOut()
	{
		MoveOut(false);
	}
	
	public void MoveOut(bool instant)
	{
		Scale(0.0f, instant, iTween.EaseType.easeInBack);
	}
	
	private void Scale(float target, bool instant, iTween.EaseType easeType)
	{
		iTween.Stop(gameObject);
		if (instant)
		{
			UpdateScale(target);
			return;
		}
		// Real time, as the menu may run with timeScale 0.
		iTween.ValueTo(gameObject, iTween.Hash("from", transform.localScale.x, "to", target,
			"time", MenuGlobals.menuButtonMoveOutTime, "delay", MenuGlobals.menuButtonGlobalDelay,
			"easetype", easeType, "onupdate", "UpdateScale", "ignoretimescale", true));
	}
	
	private void UpdateScale(float scale)
	{
		transform.localScale = new Vector3(scale, scale, scale);
	}
}
