using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Lives on "Landscape Manager" and decides the track: which piece of TerrainPoolManager comes next.
/// </summary>
public class ScenarioManager : MonoBehaviour
{
	// Out of ten pieces after the first two, about six go straight, two turn left and two right.
	private int straightChance = 6;
	private int turnChance = 2;

	private TerrainPoolManager terrainPoolManager;
	// The item handed out last: its piece is still laid, so it is not reused yet. The piece before
	// it is parked by LandscapeManager before it asks for the next one.
	private ScenarioItem lastItem;
	private int stepCount = 0;

	void Awake()
	{
		GameObject mainManager = GameObject.Find("Main Manager");
		terrainPoolManager = mainManager.GetComponent<TerrainPoolManager>();

		// A new flight starts from parked pools.
		foreach (IPoolManager poolManager in mainManager.GetComponents<IPoolManager>())
		{
			poolManager.ResetPool();
		}
	}

	public ScenarioItem StepToNext()
	{
		TerrainDirection direction = TerrainDirection.Straight;
		// LandscapeManager lays the first two pieces straight.
		if (stepCount >= 2)
		{
			int roll = Random.Range(0, straightChance + 2 * turnChance);
			if (roll >= straightChance + turnChance)
				direction = TerrainDirection.Right;
			else if (roll >= straightChance)
				direction = TerrainDirection.Left;
		}

		List<int> freeIndexes = new List<int>();
		for (int i = 0; i < GetTerrainCount(direction); i++)
		{
			if (lastItem == null || lastItem.direction != direction || lastItem.index != i)
				freeIndexes.Add(i);
		}

		ScenarioItem nextItem = new ScenarioItem(direction, freeIndexes[Random.Range(0, freeIndexes.Count)]);

		lastItem = nextItem;
		stepCount++;

		return nextItem;
	}

	private int GetTerrainCount(TerrainDirection direction)
	{
		if (direction == TerrainDirection.Left)
			return terrainPoolManager.turnLeftTerrains.Count;
		if (direction == TerrainDirection.Right)
			return terrainPoolManager.turnRightTerrains.Count;
		return terrainPoolManager.goStraightTerrains.Count;
	}
}
