/*
 * On Awake, spawns persistent prefabs once per run, every non-null scene prefab, one random pick,
 * and a GBNHZShowCarry copy when no GBNHZshow exists, then removes itself.
 */
using UnityEngine;
using System.Collections.Generic;

public class WorldInit : MonoBehaviour {

    /// <summary>
    /// Static, so it is shared by every instance and across scene loads; it stores the prefab
    /// assets, not the spawned copies.
    /// </summary>
    public static List<GameObject> instantiatedObjects;
    public GameObject[] prefabs;
    public GameObject[] dontDestroyOnLoadPrefabs;
    public GameObject[] randomSpawn;
    public GameObject GBNHZShowCarry;

    void Awake()
    {
        if (instantiatedObjects == null)
        {
            instantiatedObjects = new List<GameObject>();
        }
        for (int i = 0; i < dontDestroyOnLoadPrefabs.Length; i++)
        {
            // Checks the prefab asset, so each persistent prefab spawns at most once per run.
            if (!instantiatedObjects.Contains(dontDestroyOnLoadPrefabs[i])) {
                GameObject temp = Instantiate(dontDestroyOnLoadPrefabs[i]);
                DontDestroyOnLoad(temp);
                instantiatedObjects.Add(dontDestroyOnLoadPrefabs[i]);
            }
            
        }
        for (int i = 0; i < prefabs.Length; i++)
        {
            if (prefabs[i] != null)
            {
                Instantiate(prefabs[i]);
            }
        }
        if (randomSpawn != null && randomSpawn.Length > 0)
        {
            GameObject temp = randomSpawn.RandomItem();
            if (temp != null)
            {
                Instantiate(temp);
            }
        }
        if (!FindObjectOfType<GBNHZshow>())
        {
            Instantiate(GBNHZShowCarry);
            // Resets "inShop" to 0 only when a new carrier is spawned.
            PlayerPrefs.SetInt("inShop", 0);
        }
        // Removes only this component, not its GameObject.
        Destroy(this);
    }

    bool Contains(int[] array, int number)
    {
        for (int i = 0; i < array.Length; i++)
        {
            if (array[i] == number)
            {
                return true;
            }
        }
        return false;
    }
}
