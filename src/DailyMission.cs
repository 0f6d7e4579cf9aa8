/*
 * Daily mission state: the current day, an active flag and the next mission's time.
 */
using UnityEngine;
using System;

public class DailyMission
{
	public int currentDay = 1;
	public bool isActive = true;
	public DateTime timeForNextMission = DateTime.Now;
}
