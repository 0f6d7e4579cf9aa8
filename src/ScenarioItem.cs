/*
 * Pairs a terrain direction with an integer index as plain data.
 */
using UnityEngine;

public class ScenarioItem
{
    public int index;
    public TerrainDirection direction;

    public ScenarioItem(TerrainDirection dir, int i)
    {
        direction = dir;
        index = i;
    }
}
