using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Added by MenuManager to each carousel copy of a plane, whose own scripts are switched off:
/// keeps its propellers spinning.
/// </summary>
public class MenuAirplaneHandler : MonoBehaviour
{
	private List<Transform> propellers = new List<Transform>();
	
	void Awake()
	{
		// Not every plane has every propeller, so the children are matched by name
		for (int i = 0; i < transform.childCount; i++)
		{
			Transform child = transform.GetChild(i);
			if (child.name == "Propeller" || child.name == "Propeller2" || child.name == "p40_prop001")
			{
				propellers.Add(child);
			}
		}
	}
	
	void Update()
	{
		foreach (Transform propeller in propellers)
		{
			// 1000 degrees per second around the propeller's own axis
			propeller.Rotate(0.0f, 0.0f, 1000.0f * Time.deltaTime);
		}
	}
}
