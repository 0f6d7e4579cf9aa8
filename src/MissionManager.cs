/*
 * Holds the seven missions, which alternate coin and repair goals of growing size, and three
 * indexes into them that start at 1, 2 and 3. MissionGUIManager replaces each completed one with
 * the next unused index after the highest active one.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Lives on "Main Manager". activeMissionList holds three indexes into missionList.
/// </summary>
public class MissionManager : MonoBehaviour
{
	[HideInInspector] public int[] activeMissionList = new int[] { 1, 2, 3 };
	[HideInInspector] public DailyMission dailyMission = new DailyMission();
	[HideInInspector] public List<Mission> missionList = new List<Mission>()
	{
		new Mission(MissionType.SpendCoins, 500),
		new Mission(MissionType.Repair, 1),
		new Mission(MissionType.SpendCoins, 2000),
		new Mission(MissionType.Repair, 3),
		new Mission(MissionType.SpendCoins, 10000),
		new Mission(MissionType.Repair, 10),
		new Mission(MissionType.SpendCoins, 50000)
	};
}
