/*
 * Lays pooled terrain pieces end to end ahead of the plane as a scenario dictates, keeping two
 * pieces active. Awake takes the first two scenario items, places them straight along +z and
 * queues them. The last* fields describe the newest piece and the current* fields the piece before
 * it. Once the live plane nears the newest piece's centre, FixedUpdate calls SetNextTerrain. That
 * call promotes the newest piece to current, recycles the oldest, lays the next scenario piece at
 * the previous exit and recomputes exit position and heading. It then has the handicap and item
 * handlers populate the new piece.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class LandscapeManager : MonoBehaviour
{
    /// <summary>
    /// Holds the active pieces oldest first. Awake enqueues two, and each SetNextTerrain dequeues
    /// one and enqueues one, so the count stays at two.
    /// </summary>
    Queue<GameObject> activeTerrains = new Queue<GameObject>();
    ScenarioManager scenarioManager;
    private TerrainPoolManager terrainPoolManager;
    private HandicapHandler handicapHandler;
    private ItemHandler itemHandler;

    private Transform planeObjTrans;

    private Vector3 upVector = new Vector3(0, 1, 0);
    private Vector3 forwardVector = new Vector3(0, 0, 1);

    // Last Terrain
    public GameObject lastTerrain;
    /// <summary>
    /// Geometry of the newest piece: entry and exit points on its centre line, the headings on
    /// entry and exit, the rightward direction at exit, and the centre that drives the spawn
    /// trigger. Headings are axis-aligned unit vectors on the ground plane.
    /// </summary>
    public TerrainDirection lastTerrainDirection;
    public Vector3 lastTerrainExitPosition;
    public Vector3 lastTerrainExitDirection;
    public Vector3 lastTerrainEnterPosition;
    public Vector3 lastTerrainEnterDirection;
    public Vector3 lastTerrainRightDirection;
    public Vector3 lastTerrainCenter;


    // Current Terrain
    public GameObject currentTerrain;
    public TerrainDirection currentTerrainDirection;
    public Vector3 currentTerrainExitPosition;
    public Vector3 currentTerrainExitDirection;
    public Vector3 currentTerrainEnterPosition;
    public Vector3 currentTerrainEnterDirection;
    public Vector3 currentTerrainRightDirection;
    public Vector3 currentTerrainCenter;


    void Awake()
    {
        terrainPoolManager = GameObject.Find("Main Manager").GetComponent(typeof(TerrainPoolManager)) as TerrainPoolManager;

        scenarioManager = GetComponent(typeof(ScenarioManager)) as ScenarioManager;

        ScenarioItem firstTerrain = scenarioManager.StepToNext();
        ScenarioItem secondTerrain = scenarioManager.StepToNext();

        GameObject firstPrefabTerrain = GetTerrainFromScenarioItem(firstTerrain);

        GameObject secondPrefabTerrain = GetTerrainFromScenarioItem(secondTerrain);

        firstPrefabTerrain.SetActive(true);
        secondPrefabTerrain.SetActive(true);

        // Offsetting x by minus half the width centres the piece on x = 0. This matches
        // SetNextTerrain, which places the pivot half a width along Cross(heading, up); for
        // heading +z that direction is -x. The second piece starts one full length, twice the z
        // extent, after the first.
        firstPrefabTerrain.transform.position = new Vector3(-firstPrefabTerrain.renderer.bounds.extents.x, 0, 0);
        secondPrefabTerrain.transform.position = new Vector3(-secondPrefabTerrain.renderer.bounds.extents.x, 0, 2 * firstPrefabTerrain.renderer.bounds.extents.z);

        activeTerrains.Enqueue(firstPrefabTerrain);
        activeTerrains.Enqueue(secondPrefabTerrain);

        lastTerrain = secondPrefabTerrain;
        lastTerrainDirection = TerrainDirection.Straight;
        // Entry, centre and exit come from the pivot z. Example: a piece at z = 60 with z extent
        // 30 enters at 60, is centred at 90 and exits at 120, all on x = 0.
        lastTerrainExitPosition = new Vector3(0, 0, secondPrefabTerrain.transform.position.z + 2 * secondPrefabTerrain.renderer.bounds.extents.z);
        lastTerrainExitDirection = new Vector3(0, 0, 1);
        lastTerrainEnterPosition = new Vector3(0, 0, secondPrefabTerrain.transform.position.z);
        lastTerrainEnterDirection = new Vector3(0, 0, 1);
        lastTerrainRightDirection = new Vector3(1, 0, 0);
        lastTerrainCenter = new Vector3(0, 0, secondPrefabTerrain.transform.position.z + secondPrefabTerrain.renderer.bounds.extents.z);

        currentTerrain = firstPrefabTerrain;
        currentTerrainDirection = TerrainDirection.Straight;
        currentTerrainExitPosition = new Vector3(0, 0, firstPrefabTerrain.transform.position.z + 2 * firstPrefabTerrain.renderer.bounds.extents.z);
        currentTerrainExitDirection = new Vector3(0, 0, 1);
        currentTerrainEnterPosition = new Vector3(0, 0, firstPrefabTerrain.transform.position.z);
        currentTerrainEnterDirection = new Vector3(0, 0, 1);
        currentTerrainRightDirection = new Vector3(1, 0, 0);
        currentTerrainCenter = new Vector3(0, 0, firstPrefabTerrain.transform.position.z + firstPrefabTerrain.renderer.bounds.extents.z);
    }

    // Use this for initialization
    void Start()
    {
        planeObjTrans = GameObject.FindGameObjectWithTag("Plane" + Globals.selectedPlane.index).transform;
        handicapHandler = GetComponent(typeof(HandicapHandler)) as HandicapHandler;
        itemHandler = GetComponent(typeof(ItemHandler)) as ItemHandler;
    }

    void FixedUpdate()
    {
        if (Globals.selectedPlane.isAlive == false)
        {
            return;
        }

        // Triggers when the plane is within half a piece length (the extent along the heading it
        // is entered by) of the newest piece's centre, which keeps one piece laid ahead; the new
        // piece then becomes the newest.
        if (Vector3.Distance(planeObjTrans.position, lastTerrainCenter) < Mathf.Abs(Vector3.Dot(lastTerrain.renderer.bounds.extents, lastTerrainEnterDirection)))
        {
            SetNextTerrain();
        }
    }

    /// <summary>
    /// Picks the pooled piece by direction and scenario index. TerrainDirection.Both has no case of
    /// its own, so it falls through to the straight pool, as does any other value.
    /// </summary>
    GameObject GetTerrainFromScenarioItem(ScenarioItem item)
    {
        switch (item.direction)
        {
            case TerrainDirection.Straight:
                return terrainPoolManager.goStraightTerrains[item.index];
            case TerrainDirection.Left:
                return terrainPoolManager.turnLeftTerrains[item.index];
            case TerrainDirection.Right:
                return terrainPoolManager.turnRightTerrains[item.index];
        }

        return terrainPoolManager.goStraightTerrains[item.index];
    }

    void SetNextTerrain()
    {
        // Set current terrain
        currentTerrain = lastTerrain;
        // The newest piece becomes current before a new one is laid, so current* then describes
        // the piece whose centre fired the trigger.
        currentTerrainDirection = lastTerrainDirection;
        currentTerrainExitDirection = lastTerrainExitDirection;
        currentTerrainEnterDirection = lastTerrainEnterDirection;
        currentTerrainRightDirection = lastTerrainRightDirection;
        currentTerrainExitPosition = lastTerrainExitPosition;
        currentTerrainEnterPosition = lastTerrainEnterPosition;
        currentTerrainCenter = lastTerrainCenter;

        // Deactivate the oldest terrain
        GameObject reusedTerrain = activeTerrains.Dequeue();
        // The dequeued piece is the old current one, which the plane has left. It goes back to the
        // origin with a 90-degree yaw and is deactivated, so GetTerrainFromScenarioItem can hand
        // it out again.
        reusedTerrain.transform.position = new Vector3(0, 0, 0);
        reusedTerrain.transform.rotation = Quaternion.Euler(0, 90, 0);
        reusedTerrain.SetActive(false);

        // Get next terrain
        ScenarioItem nextTerrain = scenarioManager.StepToNext();

        // Setting next terrain
        switch (nextTerrain.direction)
        {
            case TerrainDirection.Straight:
                lastTerrainDirection = TerrainDirection.Straight;
                lastTerrain = GetTerrainFromScenarioItem(nextTerrain);

                // In Unity's left-handed axes, Cross(heading, up) points left: heading +z gives
                // -x, and heading +x gives +z. The pivot goes half a width that way from the
                // previous exit, matching the Awake placement.
                Vector3 straightTerrainLeftVector = Vector3.Cross(lastTerrainExitDirection, upVector).normalized;

                lastTerrain.transform.position = lastTerrainExitPosition + straightTerrainLeftVector * lastTerrain.renderer.bounds.extents.x;

                // Vector3.Angle is unsigned, and headings are axis-aligned, so the angle is 0, 90
                // or 180 and only 90 needs a side test. Resulting yaw: heading +z gives 90 and -z
                // gives -90. For +x the cross y is positive, so the angle becomes -90 and the yaw
                // 180; -x gives 0.
                float straightTerrainAngle = Vector3.Angle(forwardVector, lastTerrainExitDirection);
                if (straightTerrainAngle > 89.0f && straightTerrainAngle < 91.0f)
                {
                    if (Vector3.Cross(forwardVector, lastTerrainExitDirection).y > 0)
                    {
                        straightTerrainAngle = -straightTerrainAngle;
                    }
                }

                lastTerrain.transform.rotation = Quaternion.Euler(0f, -straightTerrainAngle + 90f, 0f);

                lastTerrainEnterPosition = lastTerrainExitPosition;
                // A straight piece keeps its heading; its exit is one full length ahead. The world
                // bounds turn with the piece, so its half length is the extent along the heading.
                float straightTerrainHalfLength = Mathf.Abs(Vector3.Dot(lastTerrain.renderer.bounds.extents, lastTerrainExitDirection));
                lastTerrainExitPosition = lastTerrainExitPosition + lastTerrainExitDirection * 2 * straightTerrainHalfLength;
                // Right is the opposite of left. A straight piece keeps its heading, so
                // lastTerrainExitDirection is not reassigned.
                lastTerrainRightDirection = -straightTerrainLeftVector;
                lastTerrainEnterDirection = lastTerrainExitDirection;
                lastTerrainCenter = lastTerrainExitPosition - lastTerrainExitDirection * straightTerrainHalfLength;
                break;

            case TerrainDirection.Left:
                lastTerrainDirection = TerrainDirection.Left;
                lastTerrain = GetTerrainFromScenarioItem(nextTerrain);

                Vector3 leftTerrainLeftVector = Vector3.Cross(lastTerrainExitDirection, upVector).normalized;

                lastTerrain.transform.position = lastTerrainExitPosition + leftTerrainLeftVector * lastTerrain.renderer.bounds.extents.x;

                float leftTerrainAngle = Vector3.Angle(forwardVector, lastTerrainExitDirection);
                if (leftTerrainAngle > 89.0f && leftTerrainAngle < 91.0f)
                {
                    if (Vector3.Cross(forwardVector, lastTerrainExitDirection).y > 0)
                    {
                        leftTerrainAngle = -leftTerrainAngle;
                    }
                }

                lastTerrain.transform.rotation = Quaternion.Euler(0f, -leftTerrainAngle + 90f, 0f);

                lastTerrainEnterPosition = lastTerrainExitPosition;
                // A left piece exits half a length ahead and half a width to the left, and the
                // heading becomes leftTerrainLeftVector, a 90-degree turn to the left.
                lastTerrainExitPosition = lastTerrainExitPosition + lastTerrainExitDirection * lastTerrain.renderer.bounds.extents.z
                                                                  + leftTerrainLeftVector * lastTerrain.renderer.bounds.extents.x;
                // Order matters here: the right direction and entry heading copy the old heading
                // before lastTerrainExitDirection is overwritten. After a left turn, the old
                // heading is the new right side: heading +z turns to -x, and +z lies to the right
                // of -x.
                lastTerrainRightDirection = lastTerrainExitDirection;
                lastTerrainEnterDirection = lastTerrainExitDirection;
                lastTerrainExitDirection = leftTerrainLeftVector;
                // Steps back half a width from the exit along the new heading, which lands ext.z
                // ahead of the entry point on the entry line. Example: entering at the origin
                // heading +z with extents (20, 1, 20), the exit is (-20, 0, 20) and the centre (0,
                // 0, 20).
                lastTerrainCenter = lastTerrainExitPosition - lastTerrainExitDirection * lastTerrain.renderer.bounds.extents.x;
                break;

            case TerrainDirection.Right:
                lastTerrainDirection = TerrainDirection.Right;
                lastTerrain = GetTerrainFromScenarioItem(nextTerrain);

                Vector3 rightTerrainLeftVector = Vector3.Cross(lastTerrainExitDirection, upVector).normalized;

                lastTerrain.transform.position = lastTerrainExitPosition + rightTerrainLeftVector * lastTerrain.renderer.bounds.extents.x;

                float rightTerrainAngle = Vector3.Angle(forwardVector, lastTerrainExitDirection);
                if (rightTerrainAngle > 89.0f && rightTerrainAngle < 91.0f)
                {
                    if (Vector3.Cross(forwardVector, lastTerrainExitDirection).y > 0)
                    {
                        rightTerrainAngle = -rightTerrainAngle;
                    }
                }

                lastTerrain.transform.rotation = Quaternion.Euler(0f, -rightTerrainAngle + 90f, 0f);

                lastTerrainEnterPosition = lastTerrainExitPosition;
                // Mirror of the left case: the exit is half a length ahead and half a width to the
                // right, and the heading becomes that right side. So heading +z turns to +x, and
                // the new right side is -z.
                lastTerrainExitPosition = lastTerrainExitPosition + lastTerrainExitDirection * lastTerrain.renderer.bounds.extents.z
                                                                  - rightTerrainLeftVector * lastTerrain.renderer.bounds.extents.x;
                lastTerrainRightDirection = -lastTerrainExitDirection;
                lastTerrainEnterDirection = lastTerrainExitDirection;
                lastTerrainExitDirection = -rightTerrainLeftVector;
                lastTerrainCenter = lastTerrainExitPosition - lastTerrainExitDirection * lastTerrain.renderer.bounds.extents.x;
                break;

            case TerrainDirection.Both:
                // A Both item is laid with straight geometry and recorded as Straight;
                // GetTerrainFromScenarioItem takes its piece from the straight pool.
                lastTerrainDirection = TerrainDirection.Straight;
                lastTerrain = GetTerrainFromScenarioItem(nextTerrain);

                Vector3 bothTerrainLeftVector = Vector3.Cross(lastTerrainExitDirection, upVector).normalized;

                lastTerrain.transform.position = lastTerrainExitPosition + bothTerrainLeftVector * lastTerrain.renderer.bounds.extents.x;

                float bothTerrainAngle = Vector3.Angle(forwardVector, lastTerrainExitDirection);
                if (bothTerrainAngle > 89.0f && bothTerrainAngle < 91.0f)
                {
                    if (Vector3.Cross(forwardVector, lastTerrainExitDirection).y > 0)
                    {
                        bothTerrainAngle = -bothTerrainAngle;
                    }
                }

                lastTerrain.transform.rotation = Quaternion.Euler(0f, -bothTerrainAngle + 90f, 0f);

                lastTerrainEnterPosition = lastTerrainExitPosition;
                float bothTerrainHalfLength = Mathf.Abs(Vector3.Dot(lastTerrain.renderer.bounds.extents, lastTerrainExitDirection));
                lastTerrainExitPosition = lastTerrainExitPosition + lastTerrainExitDirection * 2 * bothTerrainHalfLength;
                lastTerrainRightDirection = -bothTerrainLeftVector;
                lastTerrainEnterDirection = lastTerrainExitDirection;
                lastTerrainCenter = lastTerrainExitPosition - lastTerrainExitDirection * bothTerrainHalfLength;
                break;
        }

        lastTerrain.SetActive(true);
        activeTerrains.Enqueue(lastTerrain);

        // The handlers run last, once the new piece is active, queued and described by every last*
        // field.
        handicapHandler.PutHandicaps();
        itemHandler.PutItems();
    }
}
