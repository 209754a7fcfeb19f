/*
 * Records the highest map level reached in PlayerPrefs, split between levels up to 10 and levels
 * above 10. A custom analytics event fires when either counter gets a new high. InitalCalls loads
 * both stored values into static fields, and UpdateAnalytics compares the current MapLevelNo
 * against those copies.
 */
using System.Collections.Generic;
using UnityEngine;

using UnityEngine.Analytics;
public class AnalyticConstants : MonoBehaviour
{
    /// <summary>
    /// In-memory copies of the stored values. Until InitalCalls runs they are 0, so UpdateAnalytics
    /// would count any level as a new high.
    /// </summary>
    public static int MaximumLevelPlayed, initialMaximumLevelPlayed;
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
    public static void InitalCalls()
    {
        MaximumLevelPlayed = getMaximumLevelPlayed();
        initialMaximumLevelPlayed = getinitialMaximumLevelPlayed();
    }
    public static void saveMaximumLevelPlayed(int level)
    {
        PlayerPrefs.SetInt("MaximumLevelPlayed", level);
    }
    public static int getMaximumLevelPlayed()
    {
        // Returns 0 when the key has never been saved.
        return PlayerPrefs.GetInt("MaximumLevelPlayed", 0);
    }
     public static void saveinitialMaximumLevelPlayed(int level)
    {
        PlayerPrefs.SetInt("initialMaximumLevelPlayed ", level );
    }
    public static int getinitialMaximumLevelPlayed()
    {
        return PlayerPrefs.GetInt("initialMaximumLevelPlayed ", 0);
    }

    public static void UpdateAnalytics()
    {
        // Levels above 10 count toward MaximumLevelPlayed; levels up to 10 toward the initial
        // counter. Each stores the level reached, so at stored 12 and level 15, 15 is saved.
        if(PrefabsContainer.instance.gameConstants.MapLevelNo > 10 && PrefabsContainer.instance.gameConstants.MapLevelNo > MaximumLevelPlayed)
        {
            MaximumLevelPlayed = PrefabsContainer.instance.gameConstants.MapLevelNo;
            saveMaximumLevelPlayed(MaximumLevelPlayed);
            MaximumLevelPlayed = PrefabsContainer.instance.gameConstants.MapLevelNo;
                // Both ranges use the event name "LevelNumber" and are told apart by the parameter
                // key, "levelHigh" or "level".
                Analytics.CustomEvent("LevelNumber", new Dictionary<string, object>
            {
                { "levelHigh", PrefabsContainer.instance.gameConstants.MapLevelNo },
            });
        }else if(PrefabsContainer.instance.gameConstants.MapLevelNo <= 10 && PrefabsContainer.instance.gameConstants.MapLevelNo > initialMaximumLevelPlayed)
        {
            initialMaximumLevelPlayed = PrefabsContainer.instance.gameConstants.MapLevelNo;
            saveinitialMaximumLevelPlayed(initialMaximumLevelPlayed);
            initialMaximumLevelPlayed = PrefabsContainer.instance.gameConstants.MapLevelNo;
                Analytics.CustomEvent("LevelNumber", new Dictionary<string, object>
            {
                { "level", PrefabsContainer.instance.gameConstants.MapLevelNo },
            });
        }
    }
}
