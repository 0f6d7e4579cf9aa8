using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Lives on "Main Manager": one parked copy of each track piece prefab, created once and kept
/// across scene loads, listed by the direction the piece leads.
/// </summary>
public class TerrainPoolManager : MonoBehaviour, IPoolManager
{
	public List<GameObject> goStraightPrefabs;
	public List<GameObject> turnLeftPrefabs;
	public List<GameObject> turnRightPrefabs;

	[HideInInspector] public List<GameObject> goStraightTerrains = new List<GameObject>();
	[HideInInspector] public List<GameObject> turnLeftTerrains = new List<GameObject>();
	[HideInInspector] public List<GameObject> turnRightTerrains = new List<GameObject>();

	public void InitializePool()
	{
		FillPool(goStraightPrefabs, goStraightTerrains);
		FillPool(turnLeftPrefabs, turnLeftTerrains);
		FillPool(turnRightPrefabs, turnRightTerrains);
	}

	/// <summary>
	/// Parks every piece as LandscapeManager parks a piece it no longer needs.
	/// </summary>
	public void ResetPool()
	{
		ParkAll(goStraightTerrains);
		ParkAll(turnLeftTerrains);
		ParkAll(turnRightTerrains);
	}

	private void FillPool(List<GameObject> prefabs, List<GameObject> pool)
	{
		foreach (GameObject prefab in prefabs)
		{
			GameObject obj = Instantiate(prefab, Vector3.zero, Quaternion.Euler(0, 90, 0)) as GameObject;
			obj.SetActive(false);
			DontDestroyOnLoad(obj);
			pool.Add(obj);
		}
	}

	private void ParkAll(List<GameObject> pool)
	{
		foreach (GameObject terrain in pool)
		{
			terrain.transform.position = Vector3.zero;
			terrain.transform.rotation = Quaternion.Euler(0, 90, 0);
			terrain.SetActive(false);
		}
	}
}
