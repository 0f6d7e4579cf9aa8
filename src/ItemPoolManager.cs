/*
 * Builds fixed-size pools of pre-created pickup and backup objects and returns them all to an idle
 * state on demand. InitializePool instantiates each object once, deactivates it at a parking
 * position, marks it with DontDestroyOnLoad and appends it to its pool list. ResetPool later moves
 * every pooled object back to that position, clears its rotation, deactivates it and sets the
 * cursors to 0. The lists and index fields are public so callers can hand out objects, and nothing
 * in this class advances a cursor. Every list starts empty, so InitializePool must run before any
 * list is read.
 */
using UnityEngine;
using System.Collections.Generic;

public class ItemPoolManager : MonoBehaviour, IPoolManager
{
    // Fuel
    public GameObject fuelPrefab;
    /// <summary>
    /// Cursor into fuelPool, set to 0 by InitializePool and ResetPool; the coin, gem and three
    /// backup pools pair their lists with cursors the same way.
    /// </summary>
    [HideInInspector] public int fuelPoolIndex;
    [HideInInspector] public List<GameObject> fuelPool = new List<GameObject>();

    // Coin
    public GameObject coinPrefab;
    [HideInInspector] public int coinPoolIndex;
    [HideInInspector] public List<GameObject> coinPool = new List<GameObject>();

    // Gem
    public GameObject gemPrefab;
    [HideInInspector] public int gemPoolIndex;
    [HideInInspector] public List<GameObject> gemPool = new List<GameObject>();

    // Power Up
    public List<GameObject> powerUpPrefabList;
    /// <summary>
    /// Each prefab in powerUpPrefabList adds two consecutive entries, so this pool has no single
    /// cursor. Example: with three prefabs the pool holds six objects, and prefab 1's copies sit at
    /// positions 2 and 3. The power-down pool is built the same way.
    /// </summary>
    [HideInInspector] public List<GameObject> powerUpPool = new List<GameObject>();

    // Power Down
    public List<GameObject> powerDownPrefabList;
    [HideInInspector] public List<GameObject> powerDownPool = new List<GameObject>();

    // Backup Yellow
    public GameObject backYellowPrefab;
    [HideInInspector] public int backYellowPoolIndex;
    [HideInInspector] public List<GameObject> backYellowPool = new List<GameObject>();

    // Backup Red
    public GameObject backRedPrefab;
    [HideInInspector] public int backRedPoolIndex;
    [HideInInspector] public List<GameObject> backRedPool = new List<GameObject>();

    // Backup Green
    public GameObject backGreenPrefab;
    [HideInInspector] public int backGreenPoolIndex;
    [HideInInspector] public List<GameObject> backGreenPool = new List<GameObject>();

    /// <summary>
    /// Appends to the lists rather than replacing them, so a second call adds another full set and
    /// doubles every pool. Sizes are fixed here: 11 fuel, 191 coin, 3 gem, 8 yellow, 3 red and 3
    /// green objects, plus two per power-up and power-down prefab; an empty prefab list yields an
    /// empty pool.
    /// </summary>
    public void InitializePool()
    {
        // Pre-instantiate all of game objects and add them to pool lists.

        // Fuel
        for (int i = 0; i < 11; i++)
        {
            GameObject obj = Instantiate(fuelPrefab, new Vector3(0, 100000, 0), Quaternion.identity) as GameObject;
            // Deactivated before it joins the pool, so a pooled object is neither visible nor
            // running until a caller activates it.
            obj.SetActive(false);
            // DontDestroyOnLoad keeps the object through scene loads, so the pools persist and are
            // reused through ResetPool rather than rebuilt.
            DontDestroyOnLoad(obj);
            fuelPool.Add(obj);
        }
        fuelPoolIndex = 0;

        // Coin
        for (int i = 0; i < 191; i++)
        {
            GameObject obj = Instantiate(coinPrefab, new Vector3(0, 100000, 0), Quaternion.identity) as GameObject;
            obj.SetActive(false);
            DontDestroyOnLoad(obj);
            coinPool.Add(obj);
        }
        coinPoolIndex = 0;

        // Gem
        for (int i = 0; i < 3; i++)
        {
            GameObject obj = Instantiate(gemPrefab, new Vector3(0, 100000, 0), Quaternion.identity) as GameObject;
            obj.SetActive(false);
            DontDestroyOnLoad(obj);
            gemPool.Add(obj);
        }
        gemPoolIndex = 0;

        // PowerUp
        for (int i = 0; i < powerUpPrefabList.Count; i++)
        {
            for (int j = 0; j < 2; j++)
            {
                // The inner loop makes both copies of prefab i before moving to i + 1, which
                // groups the copies by prefab order.
                GameObject obj = Instantiate(powerUpPrefabList[i], new Vector3(0, 100000, 0), Quaternion.identity) as GameObject;
                obj.SetActive(false);
                DontDestroyOnLoad(obj);
                powerUpPool.Add(obj);
            }
        }

        // Power Down
        for (int i = 0; i < powerDownPrefabList.Count; i++)
        {
            for (int j = 0; j < 2; j++)
            {
                GameObject obj = Instantiate(powerDownPrefabList[i], new Vector3(0, 100000, 0), Quaternion.identity) as GameObject;
                obj.SetActive(false);
                DontDestroyOnLoad(obj);
                powerDownPool.Add(obj);
            }
        }

        // Backup Yellow
        for (int i = 0; i < 8; i++)
        {
            GameObject obj = Instantiate(backYellowPrefab, new Vector3(0, 100000, 0), Quaternion.identity) as GameObject;
            obj.SetActive(false);
            DontDestroyOnLoad(obj);
            backYellowPool.Add(obj);
        }
        backYellowPoolIndex = 0;

        // Backup Red
        for (int i = 0; i < 3; i++)
        {
            GameObject obj = Instantiate(backRedPrefab, new Vector3(0, 100000, 0), Quaternion.identity) as GameObject;
            obj.SetActive(false);
            DontDestroyOnLoad(obj);
            backRedPool.Add(obj);
        }
        backRedPoolIndex = 0;

        // Backup Green
        for (int i = 0; i < 3; i++)
        {
            GameObject obj = Instantiate(backGreenPrefab, new Vector3(0, 100000, 0), Quaternion.identity) as GameObject;
            obj.SetActive(false);
            DontDestroyOnLoad(obj);
            backGreenPool.Add(obj);
        }
        backGreenPoolIndex = 0;
    }

    /// <summary>
    /// Leaves list sizes untouched: nothing is destroyed or removed. Each object only goes back to
    /// the creation parking position, gets identity rotation to undo any turn a caller applied, and
    /// is deactivated. The power-up and power-down pools have no cursor to reset.
    /// </summary>
    public void ResetPool()
    {
        // Fuel
        foreach (GameObject item in fuelPool)
        {
            item.transform.position = new Vector3(0, 100000, 0);
            item.transform.rotation = Quaternion.identity;
            item.SetActive(false);
        }
        fuelPoolIndex = 0;

        // Coin
        foreach (GameObject item in coinPool)
        {
            item.transform.position = new Vector3(0, 100000, 0);
            item.transform.rotation = Quaternion.identity;
            item.SetActive(false);
        }
        coinPoolIndex = 0;

        // Gem
        foreach (GameObject item in gemPool)
        {
            item.transform.position = new Vector3(0, 100000, 0);
            item.transform.rotation = Quaternion.identity;
            item.SetActive(false);
        }
        gemPoolIndex = 0;

        // Power Up
        foreach (GameObject item in powerUpPool)
        {
            item.transform.position = new Vector3(0, 100000, 0);
            item.transform.rotation = Quaternion.identity;
            item.SetActive(false);
        }

        // Power Down
        foreach (GameObject item in powerDownPool)
        {
            item.transform.position = new Vector3(0, 100000, 0);
            item.transform.rotation = Quaternion.identity;
            item.SetActive(false);
        }

        // Backup Yellow
        foreach (GameObject item in backYellowPool)
        {
            item.transform.position = new Vector3(0, 100000, 0);
            item.transform.rotation = Quaternion.identity;
            item.SetActive(false);
        }
        backYellowPoolIndex = 0;

        // Backup Red
        foreach (GameObject item in backRedPool)
        {
            item.transform.position = new Vector3(0, 100000, 0);
            item.transform.rotation = Quaternion.identity;
            item.SetActive(false);
        }
        backRedPoolIndex = 0;

        // Backup Green
        foreach (GameObject item in backGreenPool)
        {
            item.transform.position = new Vector3(0, 100000, 0);
            item.transform.rotation = Quaternion.identity;
            item.SetActive(false);
        }
        backGreenPoolIndex = 0;
    }
}
