/*
 * Records which level the player opens and reports it to Unity Analytics under a difficulty band.
 * OpenLevel and OpenLevelInRumbleGame both write the map level number into the shared game
 * constants, turn episode and level into one level number kept in the level field, and send a
 * LevelNumber event whose single key names the band. Back returns to the episode menu.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Analytics;

public class CanvasManager : MonoBehaviour
{
    public static int[] prim_Enemy = { 12, 12, 11, 10, 9, 8, 7, 6, 5, 4, 3, 2 };

    public static int[] sec_Enemy = { 4, 4, 6, 8, 1, 2, 5, 9, 3, 12, 11, 7 };

    /// <summary>
    /// Twenty-four pairs; rows 12 to 23 repeat rows 0 to 11 in the same order.
    /// </summary>
    public static int[,] Enemies = { { 9, 2 }, { 4, 8 }, { 11, 9 }, { 10, 11 }, { 8, 1 }, { 10, 2 }, { 7, 5 }, { 6, 9 }, { 5, 3 }, { 9, 12 }, { 3, 11 }, { 2, 7 }, { 9, 2 }, { 4, 8 }, { 11, 9 }, { 10, 11 }, { 8, 1 }, { 10, 2 }, { 7, 5 }, { 6, 9 }, { 5, 3 }, { 9, 12 }, { 3, 11 }, { 2, 7 } };

    public GameObject slider;
    public int level;

    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void OpenLevel(int no)
    {
        PrefabsContainer.instance.gameConstants.MapLevelNo = no;
        // Ten levels per episode: episode 2, level 3 gives (2 - 1) * 10 + 3 = 13, which falls in
        // MEDIUM.
        level = ((PrefabsContainer.instance.gameConstants.EpisodeNumber - 1) * 10) + no;
        // Bands: up to 10 is EASY (zero and negatives included), 11 to 20 MEDIUM, 21 to 30 HARD,
        // 31 to 40 HELL; 41 and above send no event, though level is still stored.
        if (level < 11)
        {
            string id = "LevelNumber";
            Dictionary<string, object> e1 = new Dictionary<string, object>();
            e1.Add("EASY", level);
            Analytics.CustomEvent(id, e1);
            Debug.Log("Easy = " + level);
        }
        else if (level < 21)
        {
            string id = "LevelNumber";
            Dictionary<string, object> e1 = new Dictionary<string, object>();
            e1.Add("MEDIUM", level);
            Analytics.CustomEvent(id, e1);
            Debug.Log("Medium = " + level);

        }
        else if (level < 31)
        {
            string id = "LevelNumber";
            Dictionary<string, object> e1 = new Dictionary<string, object>();
            e1.Add("HARD", level);
            Analytics.CustomEvent(id, e1);
            Debug.Log("Hard = " + level);
        }
        else if (level < 41)
        {
            string id = "LevelNumber";
            Dictionary<string, object> e1 = new Dictionary<string, object>();
            e1.Add("HELL", level);
            Analytics.CustomEvent(id, e1);
            Debug.Log("Hell = " + level);

        }
    }

    public void OpenLevelInRumbleGame(int no)
    {
        Debug.LogError("level n. " + no);
        PrefabsContainer.instance.gameConstants.MapLevelNo = no;
        Debug.LogError("prefab level " + PrefabsContainer.instance.gameConstants.EpisodeNumber);
        Debug.LogError("actual prefab level " + ((PrefabsContainer.instance.gameConstants.EpisodeNumber - 1) * 10));
        // Same formula plus 10, so rumble levels sit one band higher: episode 1, level 3 gives 0 +
        // 3 + 10 = 13, reported as MEDIUM, and any no of 1 or more skips EASY.
        level = ((PrefabsContainer.instance.gameConstants.EpisodeNumber - 1) * 10) + no + 10;
        if (level < 11)
        {
            string id = "LevelNumber";
            Dictionary<string, object> e1 = new Dictionary<string, object>();
            e1.Add("EASY", level);
            Analytics.CustomEvent(id, e1);
            Debug.Log("Easy = " + level);
        }
        else if (level < 21)
        {
            string id = "LevelNumber";
            Dictionary<string, object> e1 = new Dictionary<string, object>();
            e1.Add("MEDIUM", level);
            Analytics.CustomEvent(id, e1);
            Debug.Log("Medium = " + level);

        }
        else if (level < 31)
        {
            string id = "LevelNumber";
            Dictionary<string, object> e1 = new Dictionary<string, object>();
            e1.Add("HARD", level);
            Analytics.CustomEvent(id, e1);
            Debug.Log("Hard = " + level);
        }
        else if (level < 41)
        {
            string id = "LevelNumber";
            Dictionary<string, object> e1 = new Dictionary<string, object>();
            e1.Add("HELL", level);
            Analytics.CustomEvent(id, e1);
            Debug.Log("Hell = " + level);
        }
    }

    public void Back()
    {
        AudioManager.instance.PlaySound("ButtonClick");
        // Swaps screens: the episode menu prefab is created, then this object's whole root
        // hierarchy is destroyed.
        Instantiate(PrefabsContainer.instance.EpisodeMenu);
        Destroy(transform.root.gameObject);
    }
}
