using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Lives on "Landscape Manager": takes the next items from ItemPoolManager's pools and puts them on
/// each straight piece LandscapeManager lays: coins, fuel and one other pickup.
/// </summary>
public class ItemHandler : MonoBehaviour
{
	private int coinsPerPiece = 10;
	// The other pickup is one of six kinds: gem, power-up, power-down, yellow, red or green backup.
	private int pickupKinds = 6;
	// The height the plane flies at (PlaneMover.startElevateDist).
	private float flightHeight = 10f;
	private float laneWidth = 6f;

	private ItemPoolManager itemPoolManager;
	private LandscapeManager landscapeManager;
	// Times each power-up and power-down prefab was put: prefab i alternates between its pool
	// slots 2i and 2i+1 (ItemPoolManager's layout).
	private int[] powerUpUses;
	private int[] powerDownUses;

	void Awake()
	{
		landscapeManager = GetComponent<LandscapeManager>();
		itemPoolManager = GameObject.Find("Main Manager").GetComponent<ItemPoolManager>();
		powerUpUses = new int[itemPoolManager.powerUpPrefabList.Count];
		powerDownUses = new int[itemPoolManager.powerDownPrefabList.Count];
	}

	public void PutItems()
	{
		if (landscapeManager.lastTerrainDirection != TerrainDirection.Straight)
			return;

		Vector3 enter = landscapeManager.lastTerrainEnterPosition + Vector3.up * flightHeight;
		Vector3 exit = landscapeManager.lastTerrainExitPosition + Vector3.up * flightHeight;
		// A row of coins in one of three lanes, the other pickup after it in the same lane, then a
		// fuel can in the opposite lane.
		Vector3 lane = landscapeManager.lastTerrainRightDirection * laneWidth * Random.Range(-1, 2);

		for (int i = 0; i < coinsPerPiece; i++)
			PutItem(TakeNext(itemPoolManager.coinPool, ref itemPoolManager.coinPoolIndex), Vector3.Lerp(enter, exit, 0.1f + 0.05f * i) + lane);

		PutItem(TakeNext(itemPoolManager.fuelPool, ref itemPoolManager.fuelPoolIndex), Vector3.Lerp(enter, exit, 0.8f) - lane);
		PutItem(TakePickup(), Vector3.Lerp(enter, exit, 0.65f) + lane);
	}

	private GameObject TakePickup()
	{
		switch (Random.Range(0, pickupKinds))
		{
			case 0:
				return TakeNext(itemPoolManager.gemPool, ref itemPoolManager.gemPoolIndex);
			case 1:
				return TakeSlot(itemPoolManager.powerUpPool, powerUpUses);
			case 2:
				return TakeSlot(itemPoolManager.powerDownPool, powerDownUses);
			case 3:
				return TakeNext(itemPoolManager.backYellowPool, ref itemPoolManager.backYellowPoolIndex);
			case 4:
				return TakeNext(itemPoolManager.backRedPool, ref itemPoolManager.backRedPoolIndex);
		}
		return TakeNext(itemPoolManager.backGreenPool, ref itemPoolManager.backGreenPoolIndex);
	}

	private GameObject TakeNext(List<GameObject> pool, ref int index)
	{
		GameObject item = pool[index];
		index = (index + 1) % pool.Count;
		return item;
	}

	/// <summary>
	/// A power-up or power-down of a prefab chosen from the list: of its two slots, the one not
	/// put last.
	/// </summary>
	private GameObject TakeSlot(List<GameObject> pool, int[] uses)
	{
		int prefab = Random.Range(0, uses.Length);
		return pool[2 * prefab + uses[prefab]++ % 2];
	}

	private void PutItem(GameObject item, Vector3 position)
	{
		item.transform.position = position;
		item.SetActive(true);
	}
}
