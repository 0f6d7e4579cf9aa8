using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Shows the three active missions in the missions popup, swaps completed ones for new ones, and
/// closes the level and rank award panels.
/// </summary>
public class MissionGUIManager : MonoBehaviour
{
	private ParticleSystem sparkles;
	private Transform sparklesTrans;
	private List<UIButton> buttonsToDisable = new List<UIButton>();
	
	private MissionManager missionManager;
	private UILabel[] lblMissions;
	private MenuPopupTweener panelLevelAward;
	private MenuPopupTweener panelRankAward;
	
	private Color completedColor = Color.green;
	private Color activeColor = Color.white;
	
	void Awake()
	{
		missionManager = GameObject.Find("Main Manager").GetComponent<MissionManager>();
		
		lblMissions = new UILabel[] {
			GameObject.Find("lblMission1").GetComponent<UILabel>(),
			GameObject.Find("lblMission2").GetComponent<UILabel>(),
			GameObject.Find("lblMission3").GetComponent<UILabel>()
		};
		
		panelLevelAward = GameObject.Find("panelLevelAward").GetComponent<MenuPopupTweener>();
		panelRankAward = GameObject.Find("panelRankAward").GetComponent<MenuPopupTweener>();
	}
	
	public void SetSparkles(ParticleSystem sparkles, Transform sparklesTrans)
	{
		this.sparkles = sparkles;
		this.sparklesTrans = sparklesTrans;
	}
	
	public void AddButtonToDisable(UIButton button)
	{
		buttonsToDisable.Add(button);
	}
	
	public void UpdateActiveMissions()
	{
		for (int i = 0; i < lblMissions.Length; i++)
		{
			Mission mission = missionManager.missionList[missionManager.activeMissionList[i]];
			lblMissions[i].text = LanguageHelper.GetMissionText(mission) + " " + mission.currentCount + "/" + mission.targetCount;
			lblMissions[i].color = mission.isCompleted ? completedColor : activeColor;
		}
	}
	
	// ignoreTimeScale is kept for the caller's signature; the only caller passes false, so the
	// waits use scaled time.
	public void HandleCompletedMissions(float delay, bool ignoreTimeScale)
	{
		StartCoroutine(ReplaceCompletedMissions(delay));
	}
	
	private IEnumerator ReplaceCompletedMissions(float delay)
	{
		SetButtonsEnabled(false);
		
		// The first replacement waits for the given delay, each further one a short while, so
		// the sparkles can be seen at every label.
		float waitTime = delay;
		for (int i = 0; i < lblMissions.Length; i++)
		{
			if (!missionManager.missionList[missionManager.activeMissionList[i]].isCompleted)
				continue;
			
			yield return new WaitForSeconds(waitTime);
			waitTime = 0.5f;
			
			sparklesTrans.position = lblMissions[i].transform.position;
			sparkles.Play();
			
			int nextIndex = FindNextUnusedMission();
			missionManager.missionList[nextIndex].currentCount = 0;
			missionManager.missionList[nextIndex].isCompleted = false;
			missionManager.activeMissionList[i] = nextIndex;
			
			UpdateActiveMissions();
		}
		
		SetButtonsEnabled(true);
		UpdateActiveMissions();
		SaveManager.SaveActiveMissions();
	}
	
	/// <summary>
	/// The first mission after the highest active index that is not active itself, wrapping to the
	/// start of the list.
	/// </summary>
	private int FindNextUnusedMission()
	{
		int[] active = missionManager.activeMissionList;
		int next = Mathf.Max(active[0], Mathf.Max(active[1], active[2]));
		do
		{
			next = (next + 1) % missionManager.missionList.Count;
		}
		while (System.Array.IndexOf(active, next) >= 0);
		
		return next;
	}
	
	private void SetButtonsEnabled(bool isEnabled)
	{
		foreach (UIButton button in buttonsToDisable)
		{
			button.isEnabled = isEnabled;
		}
	}
	
	public void OnLevelAwardCloseClicked()
	{
		if (MenuGlobals.menuButtonMode != MenuButtonMode.Ready) return;
		
		MenuGlobals.menuAnimationTimer = 0.0f;
		MenuGlobals.menuButtonGlobalDelay = 0.0f;
		MenuGlobals.isPanelLevelAwardActive = false;
		MenuGlobals.menuGarbageCollectorTimer = 0.0f;
		
		panelLevelAward.MoveOut(false);
	}
	
	public void OnRankAwardCloseClicked()
	{
		if (MenuGlobals.menuButtonMode != MenuButtonMode.Ready) return;
		
		MenuGlobals.menuAnimationTimer = 0.0f;
		MenuGlobals.menuButtonGlobalDelay = 0.0f;
		MenuGlobals.isPanelRankAwardActive = false;
		MenuGlobals.menuGarbageCollectorTimer = 0.0f;
		
		panelRankAward.MoveOut(false);
	}
}
