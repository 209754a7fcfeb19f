/*
 * Builds the level map for the current episode: each level button is enabled or locked from unlock
 * keys of the form episode_Level_n kept in the shared game constants, the last unlocked level gets
 * the selection pointer and, when flagged, the TLC image, and the scroll view jumps to it. Hiding
 * the map returns lock icons to their container so the next OnShow can place them again. Menu and
 * analytics helpers forward to UIManager and Unity Analytics.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Analytics;

public class MapManager : MonoBehaviour {
    public GameObject[] Levels;
    public GameObject[] Locks;

    public GameObject locksContainer;
    private int lastUnlockedLevel;
    public ScrollRect scrollRect;
    public RectTransform contentPanel;

    public GameObject[] Masks;
    public GameObject[,] characters;

    public GameObject tlcImage; // TLC = Table-Ladders-Chair

    public GameObject selectionPointer;

    RectTransform TargetRect;

    /// <summary>
    /// Builds the key from the current episode: episode 2, level 5 gives 2_Level_5.
    /// </summary>
    public static void UnlockLevel(int level)
    {
        PrefabsContainer.instance.gameConstants.unlockItem(PrefabsContainer.instance.gameConstants.EpisodeNumber + "_Level_" + level);
    }

    void Awake()
    {
        // Unlocks level 1 of episodes 1 to 4 on every Awake, so those first levels are open.
        for (int i = 1; i < 5; i++)
        {
            PrefabsContainer.instance.gameConstants.unlockItem(i + "_Level_1");
        }
    }

    void OnEnable()
    {
        Masks = new GameObject[Levels.Length];
        characters = new GameObject[Levels.Length, 2];
        for (int i = 0; i < Levels.Length; i++)
        {
            // Each level object needs at least one child, or GetChild(0) throws.
            Masks[i] = Levels[i].transform.GetChild(0).gameObject;
        }
    }

    // Start is called before the first frame update
    void Start()
    {
        OnShow();
    }

    public void OnShow()
    {

        PrefabsContainer.instance.gameConstants.mode = GameConstants.GameMode.MAP_MATCH;

        for (int i = 0; i < Levels.Length; i++)
        {
            if (PrefabsContainer.instance.gameConstants.isItemUnlocked(PrefabsContainer.instance.gameConstants.EpisodeNumber + "_Level_" + (i + 1)))
            {
                Levels[i].GetComponent<Button>().interactable = true;
                Locks[i].SetActive(false);
                // Ends as the highest unlocked index, even with gaps; with none unlocked it keeps
                // its earlier value, 0 at first.
                lastUnlockedLevel = i;
            }
            else
            {
                Levels[i].GetComponent<Button>().interactable = false;
                // A locked level gets its lock icon moved onto the button and centred at unit
                // scale; OnHide moves it back.
                Locks[i].transform.SetParent(Levels[i].transform);
                Locks[i].GetComponent<RectTransform>().anchorMin = new Vector2(.5f, .5f);
                Locks[i].GetComponent<RectTransform>().anchorMax = new Vector2(.5f, .5f);
                Locks[i].GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 0);
                Locks[i].GetComponent<RectTransform>().localScale = Vector3.one;
                Locks[i].SetActive(true);
            }
        }

        // Each of the three flag arrays needs an entry at lastUnlockedLevel, or this throws
        // IndexOutOfRangeException.
        if (PrefabsContainer.instance.gameConstants.levelChair[lastUnlockedLevel] == true ||
            PrefabsContainer.instance.gameConstants.levelTable[lastUnlockedLevel] == true ||
            PrefabsContainer.instance.gameConstants.levelLadder[lastUnlockedLevel] == true)
        {
            tlcImage.SetActive(true);
            tlcImage.GetComponent<RectTransform>().SetParent(Levels[lastUnlockedLevel].transform);
            tlcImage.GetComponent<RectTransform>().localPosition = Vector3.zero;
        }
        else
        {
            tlcImage.SetActive(false);
        }

        selectionPointer.transform.position = Levels[lastUnlockedLevel].transform.position - new Vector3(0, 9, 0);
        // The pointer becomes a child of the last unlocked level, sitting at its centre at unit
        // scale.
        selectionPointer.transform.parent = Levels[lastUnlockedLevel].transform;
        selectionPointer.transform.localScale = Vector3.one;
        selectionPointer.transform.localPosition = Vector3.zero;

        TargetRect = Levels[lastUnlockedLevel].GetComponent<RectTransform>();
        SnapTo();
    }

    void OnDisable()
    {
        OnHide();
    }

    public void OnHide()
    {
        // Starts at 1: lock 0 is only hidden, in line with level 1 being unlocked in Awake.
        for (int i = 1; i < this.Locks.Length; i++)
        {
            this.Locks[i].transform.SetParent(this.locksContainer.transform);
            this.Locks[i].SetActive(true);
        }
        this.Locks[0].SetActive(false);
    }

    public void InvokeSnap(float time)
    {
        // Invoke finds the method by name, which resolves to the parameterless SnapTo that uses
        // TargetRect.
        Invoke("SnapTo", time);
    }

    private void SnapTo()
    {
        SnapTo(TargetRect);
    }

    public void SnapTo(RectTransform target)
    {
        Debug.Log("Snapping the ScrollRect to the target : " + target.name);
        // Forces pending layout to finish so the positions read below are current.
        Canvas.ForceUpdateCanvases();
        // Moves the content by the target's offset in scroll-rect space: content at (0, 0) and
        // target at (0, -300) give (0, 300), lifting the target to the scroll rect's origin.
        this.contentPanel.anchoredPosition = (Vector2)this.scrollRect.transform.InverseTransformPoint(contentPanel.position) - (Vector2)this.scrollRect.transform.InverseTransformPoint(target.position);
    }

    private void FixedUpdate()
    {

    }

    public void openYoutubeChannel()
    {
        AudioManager.instance.PlaySound("ButtonClick");
        Application.OpenURL("https://www.youtube.com/channel/YOUR_CHANNEL_ID");
    }

    private void AddAnalyticEvent(int level, GameConstants.LEVELMODE mode = GameConstants.LEVELMODE.EPISODE)
    {
        // Both maxima are reloaded from storage first, so the comparisons use saved values.
        PrefabsContainer.instance.gameConstants.MaximumLevelPlayed = PrefabsContainer.instance.gameConstants.getMaximumLevelPlayed();
        PrefabsContainer.instance.gameConstants.initialMaximumLevelPlayed = PrefabsContainer.instance.gameConstants.getinitialMaximumLevelPlayed();
        switch (mode)
        {
            case GameConstants.LEVELMODE.EPISODE:
                // Levels above 14 and levels up to 14 keep separate maxima; only a new maximum is
                // saved and reported, so level 16 over a saved 15 stores 16 and sends levelHigh.
                if (level > 14 && level > PrefabsContainer.instance.gameConstants.MaximumLevelPlayed)
                {
                    PrefabsContainer.instance.gameConstants.MaximumLevelPlayed = level;
                    PrefabsContainer.instance.gameConstants.saveMaximumLevelPlayed(PrefabsContainer.instance.gameConstants.MaximumLevelPlayed);

                    PrefabsContainer.instance.gameConstants.MaximumLevelPlayed = level;

                    string id = "LevelNumber";
                    Dictionary<string, object> e1 = new Dictionary<string, object>();
                    e1.Add("levelHigh", level);
                    Analytics.CustomEvent(id, e1);
                }
                else if (level <= 14 && level > PrefabsContainer.instance.gameConstants.initialMaximumLevelPlayed)
                {
                    PrefabsContainer.instance.gameConstants.initialMaximumLevelPlayed = level;
                    PrefabsContainer.instance.gameConstants.saveinitialMaximumLevelPlayed(PrefabsContainer.instance.gameConstants.initialMaximumLevelPlayed);

                    PrefabsContainer.instance.gameConstants.initialMaximumLevelPlayed = level;

                    string id = "LevelNumber";
                    Dictionary<string, object> e1 = new Dictionary<string, object>();
                    e1.Add("level", level);
                    Analytics.CustomEvent(id, e1);
                }
                break;
        }
    }

    /// <summary>
    /// Setter-only for other code; OpenMenu reads it to rewire the next menu.
    /// </summary>
    public string changeNext
    {
        private get;
        set;
    }
    public bool changePrevios
    {
        private get;
        set;
    }

    public void OpenMenu(string menu)
    {
        MenuItems item = UIManager.instance.allMenusAsset.Menus.Find(x => x.menuName == menu);
        if (item != null)
        {
            Debug.Log("Opening menu : " + item.menu);

            // A null changeNext also passes, since only the empty string is excluded; Find then
            // looks for a null menu name.
            if (changeNext != string.Empty)
            {
                MenuItems nextItem = UIManager.instance.allMenusAsset.Menus.Find(x => x.menuName == changeNext);
                if (nextItem != null)
                {
                    item.nextMenu = nextItem.menu;
                }
            }

            if (changePrevios)
            {
                // Records the current menu as this one's previous, so the back button returns to
                // it.
                item.previosMenu = UIManager.instance.currentMenu;
            }

            UIManager.instance.OpenMenu(item.menu, item.MenuPrefab, true);

        }
        else
        {
            Debug.Log("Could not find the Menu");
        }
    }

    public void OpenMenu(int menu)
    {
        // Picks the menu by its position in the asset's list and passes no prefab.
        UIManager.instance.OpenMenu(UIManager.instance.allMenusAsset.Menus[menu].menu, null, true);
    }

    public void BackButton()
    {
        UIManager.instance.PreviosMenu();
    }

    public void NextButton()
    {
        UIManager.instance.NextMenu();
    }
}
