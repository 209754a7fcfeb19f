/*
 * Drives the episode selection menu. On start it reads how many rumble episodes are unlocked,
 * fills a progress bar, locks or unlocks each episode tile, and scrolls to and marks the newest
 * unlocked tile. Button handlers then write the chosen match setup into the shared game constants
 * held by PrefabsContainer: player count, props, episode and level numbers, the rumble flag and
 * the mode. openMapWidget also sets the static difficulty. Navigation goes through UIManager, and
 * changeNext and changePrevios can rewrite a menu's next and previous links before it opens.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using BlinkTalk;

// This Class provides the Event Handling for the episode menu
public class EpisodeMenuListener : MonoBehaviour
{

    /// <summary>
    /// Static, so the difficulty chosen in openMapWidget stays on the class rather than on one menu
    /// instance.
    /// </summary>
    public static difficultyLevel state;

    bool calledToLoadLevel = false;

    public GameObject[] episodesObjects;
    public GameObject[] gameObjectlocks;

    public Image progressBar;
    public Image SelectedNow;
    public static bool isForwardMenuPassMove = true;
    public ScrollRect scrollRect;
    public RectTransform contentPanel;

    public bool isRumble = false;
    /// <summary>
    /// Enemy picks for a rumble match, rebuilt on every openRumbleLevel call.
    /// </summary>
    List<int> selectedEnemies = new List<int>();


    public enum difficultyLevel
    {
        EASY,
        MEDIUM,
        HARD,
        HELL,
        NONE
    }

    // Use this for initialization
    void Start()
    {
        MenuManager.subState = MenuManager.SubMenuState.EPISODE;
        PrefabsContainer.instance.gameConstants.RumbleEpisodeNumber = (PrefabsContainer.instance.gameConstants.getRumbleEpisode());

        // Fraction of rumble episodes unlocked; for example, 2 of 5 gives a fill of 0.4.
        progressBar.fillAmount = (float)PrefabsContainer.instance.gameConstants.RumbleEpisodeNumber / (float)PrefabsContainer.instance.gameConstants.TotalRumbleEpisodeNumber;


        // Every tile starts locked, so gameObjectlocks must hold at least TotalRumbleEpisodeNumber
        // entries.
        for (int key = 0; key < PrefabsContainer.instance.gameConstants.TotalRumbleEpisodeNumber; key++)
        {
            gameObjectlocks[key].SetActive(true);
        }

        // Unlocks the first RumbleEpisodeNumber tiles. If that number is 0, nothing unlocks and
        // neither the scroll nor the marker moves.
        for (int key = 0; key < PrefabsContainer.instance.gameConstants.RumbleEpisodeNumber; key++)
        {
            gameObjectlocks[key].SetActive(false);

            // Only the last unlocked episode gets the scroll and the selection marker.
            if (key == PrefabsContainer.instance.gameConstants.RumbleEpisodeNumber - 1)
            {

                contentPanel.anchoredPosition = scrollRect.GetSnapToPositionToBringChildIntoView(gameObjectlocks[key].transform.parent.GetComponent<RectTransform>());

                // Reparenting and zeroing the anchored position centre the marker on that
                // episode's object.
                SelectedNow.transform.parent = episodesObjects[key].transform;
                SelectedNow.transform.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 0);
            }

        }

        // Random.Range with int bounds excludes the maximum, so this picks an enum member whose
        // underlying value is 0, 1 or 2.
        PrefabsContainer.instance.gameConstants.entranceMode = (GameConstants.EntranceModes)UnityEngine.Random.Range(0, 3);
    }

    /// <summary>
    /// Write-only from outside: callers set a menu name here, and OpenMenu then links it as the
    /// opened menu's next menu.
    /// </summary>
    public string changeNext { private get; set; }

    public bool changePrevios { private get; set; }

    public void OpenMenu(string menu)
    {
        MenuItems menuItem = UIManager.instance.allMenusAsset.Menus.Find(x => x.menuName == menu);
        if (menuItem != null)
        {
            Debug.Log("Opening menu : " + menuItem.menu);
            // A null value also passes this check; the lookup then matches only a menu whose name
            // is null.
            if (this.changeNext != string.Empty)
            {
                MenuItems item = UIManager.instance.allMenusAsset.Menus.Find(x => x.menuName == this.changeNext);
                if (item != null)
                    menuItem.nextMenu = item.menu;
            }
            // When set, the menu being left becomes the back target of the menu being opened.
            if (changePrevios)
                menuItem.previosMenu = UIManager.instance.currentMenu;
            UIManager.instance.OpenMenu(menuItem.menu, menuItem.MenuPrefab, true);
        }
        else
        {
            Debug.Log("Could not find the Menu");
        }
    }

    public void OpenMenu(int menu)
    {
        // Indexes the menu list directly, so an out-of-range index throws. No prefab is passed.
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


    public void SnapTo(RectTransform target)
    {
        // Forces layout to finish first, so the positions read below are current.
        Canvas.ForceUpdateCanvases();

        // Shifts the content by the gap between its own position and the target's x minus 500,
        // with the target's y ignored, all in the scroll rect's space.
        contentPanel.anchoredPosition =
                (Vector2)scrollRect.transform.InverseTransformPoint(contentPanel.localPosition)
                - (Vector2)scrollRect.transform.InverseTransformPoint(new Vector3(target.localPosition.x -500, 0, 0));
    }


    public void openRumbleLevel(int buttonNo)
    {
                    // Clearing first keeps the list at five entries across repeated clicks.
                    selectedEnemies.Clear();

                    // Fixed cells of CanvasManager.Enemies, each reduced by one before use. The
                    // order here is the order of enemy slots 0 to 4.
                    int firstEnemy = CanvasManager.Enemies[1, 0];
                    firstEnemy--;
                    selectedEnemies.Add(firstEnemy);

                    int SecondEnemy = CanvasManager.Enemies[2, 1];
                    SecondEnemy--;
                    selectedEnemies.Add(SecondEnemy);

                    firstEnemy = CanvasManager.Enemies[3, 0];
                    firstEnemy--;
                    selectedEnemies.Add(firstEnemy);

                    SecondEnemy = CanvasManager.Enemies[4, 1];
                    SecondEnemy--;
                    selectedEnemies.Add(SecondEnemy);

                    firstEnemy = CanvasManager.Enemies[11, 0];
                    firstEnemy--;
                    selectedEnemies.Add(firstEnemy);

                PrefabsContainer.instance.gameConstants.isPlayingRumbleGame = true;

        PrefabsContainer.instance.gameConstants.rumbleEnemyFighterCount = 0;
        // Buttons 1 and 2 both use the first three picks and differ only in their level numbers.
        // Any other button number leaves the player count unchanged and assigns no enemies.
        if (buttonNo == 1)
        {

            PrefabsContainer.instance.gameConstants.shouldEnableProps = false;
            PrefabsContainer.instance.gameConstants.TotalPlayers = 3;
            PrefabsContainer.instance.gameConstants.inRumbleEpisodeLevel = 1;
            PrefabsContainer.instance.gameConstants.selectedInRumbleEpisode = 1;


            //Now setting the selected enemies

            for (int key = 0; key < PrefabsContainer.instance.gameConstants.TotalPlayers; key++)
            {

                PrefabsContainer.instance.gameConstants.SetSelectedEnemy(key, selectedEnemies[key]);


            }
        }
        
        else if (buttonNo == 2)
        {

            PrefabsContainer.instance.gameConstants.TotalPlayers = 3;
            PrefabsContainer.instance.gameConstants.shouldEnableProps = false;
            PrefabsContainer.instance.gameConstants.inRumbleEpisodeLevel = 2;
            PrefabsContainer.instance.gameConstants.selectedInRumbleEpisode = 2;

            //Now setting the selected enemies

            for (int key = 0; key < PrefabsContainer.instance.gameConstants.TotalPlayers; key++)
            {

                PrefabsContainer.instance.gameConstants.SetSelectedEnemy(key, selectedEnemies[key]);


            }
        }
        else if (buttonNo == 3)
        {

            // Five players consume all five picks, so TotalPlayers must not exceed the list's
            // length.
            PrefabsContainer.instance.gameConstants.TotalPlayers = 5;
            PrefabsContainer.instance.gameConstants.shouldEnableProps = false;
            PrefabsContainer.instance.gameConstants.inRumbleEpisodeLevel = 3;
            PrefabsContainer.instance.gameConstants.selectedInRumbleEpisode = 3;

            //Now setting the selected enemies

            for (int key = 0; key < PrefabsContainer.instance.gameConstants.TotalPlayers; key++)
            {

                PrefabsContainer.instance.gameConstants.SetSelectedEnemy(key, selectedEnemies[key]);
            }
        }




        // Set whatever the button number is.
        PrefabsContainer.instance.gameConstants.mode = GameConstants.GameMode.MAP_MATCH;

    }




    /// <summary>
    /// Only records the choice; no scene or menu is opened.
    /// </summary>
    public void onClickSelectedLevel(int buttonno)
    {
        PrefabsContainer.instance.gameConstants.selectedRumbleEpisode = buttonno;
    }

    public void openMapWidget(int buttonNo)
    {
        int episodeNo = buttonNo;
        PrefabsContainer.instance.gameConstants.rumbleEnemyFighterCount = 0;
        PrefabsContainer.instance.gameConstants.EpisodeNumber = episodeNo;
        PrefabsContainer.instance.gameConstants.SelectedEpisode = episodeNo;
        PrefabsContainer.instance.gameConstants.isPlayingRumbleGame = false;
        PrefabsContainer.instance.gameConstants.shouldEnableProps = false;
        // Only TotalPlayers and shouldEnableProps set here outlast this method, because mode is
        // replaced below. Button 5 gives two players without props.
        if (buttonNo == 1)
        {
            PrefabsContainer.instance.gameConstants.TotalPlayers = 1;
            PrefabsContainer.instance.gameConstants.mode = GameConstants.GameMode.ONEVSONE;
            PrefabsContainer.instance.gameConstants.shouldEnableProps = false;
        }
        else if (buttonNo == 2)
        {

            PrefabsContainer.instance.gameConstants.TotalPlayers = 2;
            PrefabsContainer.instance.gameConstants.mode = GameConstants.GameMode.TAGVSTAG;
            PrefabsContainer.instance.gameConstants.shouldEnableProps = false;
        }
        else if (buttonNo == 3)
        {
            PrefabsContainer.instance.gameConstants.TotalPlayers = 1;
            PrefabsContainer.instance.gameConstants.mode = GameConstants.GameMode.ONEVSONEPROPS;
            PrefabsContainer.instance.gameConstants.shouldEnableProps = true;
        }
        else if (buttonNo == 4)
        {
            PrefabsContainer.instance.gameConstants.TotalPlayers = 2;
            PrefabsContainer.instance.gameConstants.mode = GameConstants.GameMode.TAGVSTAGPROPS;
            PrefabsContainer.instance.gameConstants.shouldEnableProps = true;
        }
        else if (buttonNo == 5)
        {
            PrefabsContainer.instance.gameConstants.shouldEnableProps = false;
            PrefabsContainer.instance.gameConstants.TotalPlayers = 2;
            PrefabsContainer.instance.gameConstants.mode = GameConstants.GameMode.TAGVSTAGPROPS;

            PrefabsContainer.instance.gameConstants.shouldEnableProps = false;
        }

        // Overrides the mode chosen by the branches above.
        PrefabsContainer.instance.gameConstants.mode = GameConstants.GameMode.MAP_MATCH;

        // Maps the episode to a difficulty: 1 is EASY, 2 is MEDIUM, 3 and 4 are HARD, and 5 is
        // NONE.
        switch (episodeNo)
        {
            case 1:
                state = difficultyLevel.EASY;
                break;
            case 2:
                state = difficultyLevel.MEDIUM;
                break;
            case 3:
                state = difficultyLevel.HARD;
                break;
            case 4:
                state = difficultyLevel.HARD;
                break;
            case 5:
                state = difficultyLevel.NONE;
                break;
            // Any other value, including 0 or a negative number, falls back to HARD.
            default:
                state = difficultyLevel.HARD;
                break;
        }
    }
}
