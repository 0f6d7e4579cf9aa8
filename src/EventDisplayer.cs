using UnityEngine;

/// <summary>
/// Shows a short event text on a label for two seconds; a new event replaces the current one.
/// </summary>
public class EventDisplayer : MonoBehaviour
{
	private GameObject lblEventDisplayerObj;
	private UILabel lblEventDisplayer;
	private float hideTime;
	
	void Awake()
	{
		lblEventDisplayerObj = GameObject.Find("lblEventDisplayer");
		lblEventDisplayer = lblEventDisplayerObj.GetComponent<UILabel>();
		lblEventDisplayerObj.SetActive(false);
	}
	
	void Update()
	{
		// Real time, so the label also goes away while the game is paused
		if (lblEventDisplayerObj.activeSelf && Time.realtimeSinceStartup > hideTime)
		{
			lblEventDisplayerObj.SetActive(false);
		}
	}
	
	public void DisplayEvent(string text, EventDisplayType type)
	{
		lblEventDisplayer.text = text;
		lblEventDisplayerObj.SetActive(true);
		hideTime = Time.realtimeSinceStartup + 2.0f;
	}
}
