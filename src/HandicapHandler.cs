using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Lives on "Landscape Manager": puts the scene's handicaps (kamikazes) one after another on the
/// straight pieces LandscapeManager lays.
/// </summary>
public class HandicapHandler : MonoBehaviour
{
	public List<GameObject> handicaps = new List<GameObject>();

	private int handicapIndex = 0;
	// The height the plane flies at (PlaneMover.startElevateDist).
	private float flightHeight = 10f;
	private LandscapeManager landscapeManager;

	void Awake()
	{
		landscapeManager = GetComponent<LandscapeManager>();
	}

	public void PutHandicaps()
	{
		if (landscapeManager.lastTerrainDirection != TerrainDirection.Straight)
			return;

		GameObject handicap = handicaps[handicapIndex];
		handicapIndex = (handicapIndex + 1) % handicaps.Count;

		// Switching it off first lets a reused kamikaze warn again (KamikazeHandler.OnDisable).
		handicap.SetActive(false);
		handicap.transform.position = landscapeManager.lastTerrainCenter + Vector3.up * flightHeight;
		handicap.transform.rotation = Quaternion.LookRotation(-landscapeManager.lastTerrainExitDirection);
		handicap.SetActive(true);
	}
}
