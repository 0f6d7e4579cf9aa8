using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Lives on "Main Manager": the plane prefabs in selection order, and their AirplanePrefs in the
/// same order.
/// </summary>
public class AirplaneManager : MonoBehaviour
{
	public List<GameObject> airplaneList = new List<GameObject>();
	[HideInInspector] public List<AirplanePrefs> airplanePrefs = new List<AirplanePrefs>();

	void Awake()
	{
		foreach (GameObject airplane in airplaneList)
		{
			airplanePrefs.Add(airplane.GetComponent<AirplanePrefs>());
		}
	}
}
