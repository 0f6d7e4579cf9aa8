using UnityEngine;

/// <summary>
/// Lives on "Landscape Manager": takes the next coins and fuel from ItemPoolManager's pools and
/// puts them on each straight piece LandscapeManager lays.
/// </summary>
public class ItemHandler : MonoBehaviour
{
	private int coinsPerPiece = 10;
	// The height the plane flies at (PlaneMover.startElevateDist).
	private float flightHeight = 10f;
	private float laneWidth = 6f;

	private ItemPoolManager itemPoolManager;
	private LandscapeManager landscapeManager;

	void Awake()
	{
		landscapeManager = GetComponent<LandscapeManager>();
		itemPoolManager = GameObject.Find("Main Manager").GetComponent<ItemPoolManager>();
	}

	public void PutItems()
	{
		if (landscapeManager.lastTerrainDirection != TerrainDirection.Straight)
			return;

		Vector3 enter = landscapeManager.lastTerrainEnterPosition + Vector3.up * flightHeight;
		Vector3 exit = landscapeManager.lastTerrainExitPosition + Vector3.up * flightHeight;
		// A row of coins in one of three lanes, then a fuel can in the opposite lane.
		Vector3 lane = landscapeManager.lastTerrainRightDirection * laneWidth * Random.Range(-1, 2);

		for (int i = 0; i < coinsPerPiece; i++)
		{
			GameObject coin = itemPoolManager.coinPool[itemPoolManager.coinPoolIndex];
			itemPoolManager.coinPoolIndex = (itemPoolManager.coinPoolIndex + 1) % itemPoolManager.coinPool.Count;
			PutItem(coin, Vector3.Lerp(enter, exit, 0.1f + 0.05f * i) + lane);
		}

		GameObject fuel = itemPoolManager.fuelPool[itemPoolManager.fuelPoolIndex];
		itemPoolManager.fuelPoolIndex = (itemPoolManager.fuelPoolIndex + 1) % itemPoolManager.fuelPool.Count;
		PutItem(fuel, Vector3.Lerp(enter, exit, 0.8f) - lane);
	}

	private void PutItem(GameObject item, Vector3 position)
	{
		item.transform.position = position;
		item.SetActive(true);
	}
}
