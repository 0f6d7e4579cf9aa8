/*
 * Adds garage actions to every active, uncompleted mission of the matching type, capped at its
 * target. The active missions are saved after each call, even when none matched.
 */
using UnityEngine;

/// <summary>
/// Counts the player's garage actions towards the active missions.
/// </summary>
public class MenuMissionController : MonoBehaviour
{
	private MissionManager missionManager;
	
	void Awake()
	{
		missionManager = GameObject.Find("Main Manager").GetComponent<MissionManager>();
	}
	
	public void HandleCoinsSpent(int amount)
	{
		AdvanceMissions(MissionType.SpendCoins, amount);
	}
	
	public void HandleRepair()
	{
		AdvanceMissions(MissionType.Repair, 1);
	}
	
	private void AdvanceMissions(MissionType type, int amount)
	{
		foreach (int index in missionManager.activeMissionList)
		{
			Mission mission = missionManager.missionList[index];
			if (mission.type == type && !mission.isCompleted)
			{
				// The cap keeps overshoot out: spending 400 on a 500-coin mission that is already
				// at 300 gives 500 and marks it completed.
				mission.currentCount = Mathf.Min(mission.currentCount + amount, mission.targetCount);
				mission.isCompleted = mission.currentCount == mission.targetCount;
			}
		}
		
		SaveManager.SaveActiveMissions();
	}
}
