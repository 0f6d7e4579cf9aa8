using UnityEngine;

/// <summary>
/// A goal counted up by MenuMissionController; completed once currentCount reaches targetCount.
/// </summary>
public class Mission
{
	public MissionType type;
	public int targetCount;
	public int currentCount = 0;
	public bool isCompleted = false;

	public Mission(MissionType missionType, int target)
	{
		type = missionType;
		targetCount = target;
	}
}
