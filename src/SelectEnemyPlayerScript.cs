/*
 * Builds the opponent side of the versus menu. OnShow reads the game mode and picks the opponents:
 * from a per-level table in map and belt matches, from slots already stored in clash mode, and
 * from ControllerScript otherwise. It then builds one wrestler per slot at its configured
 * transform under MenuPlayers, and sets the shared enemy stat values. OnHide destroys what OnShow
 * built, so the two calls are meant to alternate. The rest slides the two teams into view with
 * iTween, starts the match, and forwards menu navigation to UIManager through the static Share
 * instance set in Awake.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SelectEnemyPlayerScript : MonoBehaviour
{
    /// <summary>
    /// The menu player and opponent team objects are found by tag in OnShow, and their positions
    /// there are stored in player and aiPlayer as the home spots transformPlayers slides back to.
    /// </summary>
    private GameObject myPlayer;
    private GameObject opponentPlayer;
    private Vector3 player;
    private Vector3 aiPlayer;

    private GameObject parentBox;

    /// <summary>
    /// Set after GetEnemiesFromCustomArray and cleared in OnHide, so map and belt opponents are
    /// built once between a show and the next hide.
    /// </summary>
    private bool enemyinstantiated = false;

    public Text team2Name;


    public Slider strengthSlider;
    private int playerPrice;

    public GameObject nextButton;
    public GameObject PlayerChangeButtons;


    public Material opponentsShortsMaterial;

    /// <summary>
    /// Points at whichever instance ran Awake last, so other scripts reach the live menu through
    /// it.
    /// </summary>
    public static SelectEnemyPlayerScript Share;

    private int MapNoPlayer;

    /// <summary>
    /// Holds only the most recently built wrestler, so DestroyEnemyPlayers removes just that one
    /// and not every slot.
    /// </summary>
    public GameObject enemy;
    public int[] enemyPlayerNumber;


    private GameObject menuPlayers;
    [Header("Place To instantiate Players")]
    public GameObject MenuPlayers;
    /// <summary>
    /// A position, rotation and scale triple edited in the Inspector; InstantiateMyEnemies applies
    /// position and scale locally and rotation as world Euler angles.
    /// </summary>
    [System.Serializable]
    public class CustomTransform
    {
        public Vector3 position;
        public Vector3 rotation;
        public Vector3 scale;
    }
    /// <summary>
    /// Indexed by slot in OnShow and GetEnemiesFromCustomArray, so it needs at least TotalPlayers
    /// entries or those loops go out of range.
    /// </summary>
    public List<CustomTransform> enemiesTransforms = new List<CustomTransform>();

    public List<GameObject> Enemies = new List<GameObject>();
    public int playerNum = 8;
    public int subPlayerNum = 2;
    public List<int> selectedEnemies = new List<int>();
    public static bool resetDailyChallenge = false;

    public void ShowPlayers()
    {
        MenuPlayers.SetActive(true);
    }
    /// <summary>
    /// Deactivates MenuPlayers only when its first child is a live object; otherwise it is left as
    /// it is.
    /// </summary>
    public void HidePlayers()
    {
        if (MenuPlayers.transform.GetChild(0))
            MenuPlayers.SetActive(false);
    }
    void OnDestroy()
    {
    }
    void Awake()
    {
        Share = this;
    }
    /// <summary>
    /// Destroys each wrestler box under the first child of MenuPlayers, counting TotalPlayers of
    /// them, so that child must hold at least that many.
    /// </summary>
    public void OnHide()
    {
        for (int i = 0; i < PrefabsContainer.instance.gameConstants.TotalPlayers; i++)
        {
            Destroy(MenuPlayers.transform.GetChild(0).GetChild(i).gameObject);
        }
        // The second child of MenuPlayers is removed as well, so the next OnShow finds at most one
        // child and creates the menu players again; the opponents are placed again too.
        Destroy(MenuPlayers.transform.GetChild(1).gameObject);
        enemyinstantiated = false;
    }

    public void OnShow()
    {
        MenuManager.state = MenuManager.MenuState.VERSUS_MENU;

        // A count of zero or one means the menu players are missing, for example after OnHide, so
        // they are created again before anything is placed under child 0.
        if (MenuPlayers.transform.childCount <= 1)
        {
            PrefabsContainer.instance.instantiateMenuPlayers(MenuPlayers);
        }

        PrefabsContainer.instance.gameConstants.loadMySelectedTeam();

        // Reallocated on each show with one zeroed entry per slot.
        enemyPlayerNumber = new int[PrefabsContainer.instance.gameConstants.TotalPlayers];

        if (GameObject.FindGameObjectWithTag("Header") != null)
        {
            GameObject.FindGameObjectWithTag("Header").GetComponent<HeaderMenuListener>().disableSettingButton();
        }

        myPlayer = GameObject.FindGameObjectWithTag("MenuPlayer");

        if (myPlayer)
            player = myPlayer.transform.position;

        opponentPlayer = GameObject.FindGameObjectWithTag("OponentTeam");
        // Unlike myPlayer this lookup is used without a check, so an object tagged OponentTeam
        // must be in the scene when the menu opens.
        aiPlayer = opponentPlayer.transform.position;
        MenuManager.state = MenuManager.MenuState.VERSUS_MENU;

        ControllerScript.team1 = PrefabsContainer.instance.gameConstants.mySelectedTeam;

        if (PrefabsContainer.instance.gameConstants.mode == GameConstants.GameMode.MAP_MATCH ||
            PrefabsContainer.instance.gameConstants.mode == GameConstants.GameMode.BELT_MATCH)
        {
            // In map and belt matches the opponents are placed only once per show, until OnHide
            // destroys them.
            if (!enemyinstantiated)
            {
                GetEnemiesFromCustomArray();
                enemyinstantiated = true;
            }
        }
        else if (PrefabsContainer.instance.gameConstants.mode == GameConstants.GameMode.CLASHMODE)
        {
            // Clash mode reads opponents already stored in the slots and builds one wrestler per
            // slot without changing them.
            for (int i = 0; i < PrefabsContainer.instance.gameConstants.TotalPlayers; i++)
            {
                InstantiateMyEnemies(enemiesTransforms[i], PrefabsContainer.instance.gameConstants.GetSelectedEnemy(i));
            }
        }
        else
        {
            // In other modes the opponents come from ControllerScript: team2 is a 0-based index,
            // secTeam2 a 1-based id.
            playerNum = ControllerScript.team2;
            subPlayerNum = ControllerScript.secTeam2;
            for (int i = 0; i < PrefabsContainer.instance.gameConstants.TotalPlayers; i++)
            {
                // Slot 0 takes team2 as is and every other slot takes secTeam2 minus one; for
                // example team2 4 and secTeam2 7 store 4 and 6.
                PrefabsContainer.instance.gameConstants.SetSelectedEnemy(i, i == 0 ? playerNum : subPlayerNum - 1);
                InstantiateMyEnemies(enemiesTransforms[i], PrefabsContainer.instance.gameConstants.GetSelectedEnemy(i));
            }
            Debug.Log("i am here");
        }

        playerEffects();
    }

    /// <summary>
    /// Picks the primary opponent from the map level: the level modulo 20, so level 23 gives 3. If
    /// that number equals either chosen player, or the level is a multiple of 20 so the remainder
    /// is 0, it draws from 1 to 20 until the value matches neither chosen player.
    /// </summary>
    private void randomPrimaryEnemy()
    {

        if ((PrefabsContainer.instance.gameConstants.MapLevelNo % 20) != 0)
        {
            playerNum = (PrefabsContainer.instance.gameConstants.MapLevelNo % 20);
            if (playerNum == PrefabsContainer.instance.gameConstants.GetSelectedPlayer(0)
                || playerNum == PrefabsContainer.instance.gameConstants.GetSelectedPlayer(1))
            {
                // The int overload of Random.Range excludes its upper bound, so 21 yields values 1
                // to 20.
                int random = UnityEngine.Random.Range(1, 21);
                while (random == PrefabsContainer.instance.gameConstants.GetSelectedPlayer(0) || random == PrefabsContainer.instance.gameConstants.GetSelectedPlayer(1))
                {
                    random = UnityEngine.Random.Range(1, 21);
                }
                playerNum = random;
            }
        }
        else
        {
            int random = UnityEngine.Random.Range(1, 21);
            while (random == PrefabsContainer.instance.gameConstants.GetSelectedPlayer(0) || random == PrefabsContainer.instance.gameConstants.GetSelectedPlayer(1))
            {
                random = UnityEngine.Random.Range(1, 21);
            }
            playerNum = random;

        }

    }
    /// <summary>
    /// Works like randomPrimaryEnemy but starts from a random draw instead of the level number, and
    /// also rejects the current playerNum, so it must run after the primary pick for the two to
    /// differ.
    /// </summary>
    private void randomSecondaryEnemy()
    {
        if ((PrefabsContainer.instance.gameConstants.MapLevelNo % 20) != 0)
        {
            subPlayerNum = UnityEngine.Random.Range(1, 21);
            if (subPlayerNum == PrefabsContainer.instance.gameConstants.GetSelectedPlayer(0)
                || subPlayerNum == PrefabsContainer.instance.gameConstants.GetSelectedPlayer(1)
                || subPlayerNum == playerNum)
            {
                int random = UnityEngine.Random.Range(1, 21);
                while (random == PrefabsContainer.instance.gameConstants.GetSelectedPlayer(0) || random == PrefabsContainer.instance.gameConstants.GetSelectedPlayer(1) || random == playerNum)
                {
                    random = UnityEngine.Random.Range(1, 21);
                }
                subPlayerNum = random;
            }
        }
        else
        {
            int random = UnityEngine.Random.Range(1, 21);
            while (random == PrefabsContainer.instance.gameConstants.GetSelectedPlayer(0) || random == PrefabsContainer.instance.gameConstants.GetSelectedPlayer(1) || random == playerNum)
            {
                random = UnityEngine.Random.Range(1, 21);
            }
            subPlayerNum = random;

        }
    }

    /// <summary>
    /// Time.timeScale is reset to 1 so time-scaled updates in this menu run at normal speed.
    /// </summary>
    void Start()
    {
        Time.timeScale = 1;
    }
    void OnEnable()
    {
        // Each time the object is enabled, a new entrance mode is drawn from the first three
        // EntranceModes values, 0 to 2.
        SelectEntrancesRandomly();
    }
    /// <summary>
    /// When an iTween component sits on this object, it is disabled and the entrance slide is
    /// replayed from the start.
    /// </summary>
    void checkTweening()
    {
        if (GetComponent<iTween>())
        {
            GetComponent<iTween>().enabled = false;
            transformPlayers();
        }
    }

    void SelectEntrancesRandomly()
    {
        PrefabsContainer.instance.gameConstants.entranceMode = (GameConstants.EntranceModes)UnityEngine.Random.Range(0, 3);
    }
    /// <summary>
    /// Row MapLevelNo minus one of CanvasManager.Enemies holds the pair for that level, so level 1
    /// reads row 0. The stored values are one-based and are turned into zero-based prefab indexes
    /// here.
    /// </summary>
    void GetEnemiesFromCustomArray()
    {
        int firstEnemy = CanvasManager.Enemies[PrefabsContainer.instance.gameConstants.MapLevelNo - 1, 0];
        firstEnemy--;
        int secondEnemy = CanvasManager.Enemies[PrefabsContainer.instance.gameConstants.MapLevelNo - 1, 1];
        secondEnemy--;

        // Cleared first, so indexes 0 and 1 hold this level's pair on every call.
        selectedEnemies.Clear();
        selectedEnemies.Add(firstEnemy);
        selectedEnemies.Add(secondEnemy);

        // selectedEnemies holds two entries, so TotalPlayers must be at most 2 on this path.
        for (int i = 0; i < PrefabsContainer.instance.gameConstants.TotalPlayers; i++)
        {
            PrefabsContainer.instance.gameConstants.SetSelectedEnemy(i, selectedEnemies[i]);

            InstantiateMyEnemies(enemiesTransforms[i], selectedEnemies[i]);
        }

    }
    /// <summary>
    /// Builds one opponent: a parent box placed under the first child of MenuPlayers, with the
    /// wrestler prefab at index player inside it. The wrestler is reset to the box origin, so the
    /// box's CustomTransform alone decides where it stands.
    /// </summary>
    void InstantiateMyEnemies(CustomTransform tPlayer, int player)
    {
        parentBox = Instantiate(PrefabsContainer.instance.ParentBoxerPrefab);
        parentBox.transform.SetParent(MenuPlayers.transform.GetChild(0));

        enemy = Instantiate(PrefabsContainer.instance.Wrestlers[player]);

        // Written from playerNum, not from the player argument, so in map and belt modes it keeps
        // whatever playerNum held before.
        PrefabsContainer.instance.gameConstants.primEnemyNum = playerNum;

        enemy.transform.SetParent(parentBox.transform);
        // Loads the menu animator controller by name from a Resources folder; the cast yields null
        // if no asset of that type is found.
        enemy.GetComponent<Animator>().runtimeAnimatorController = Resources.Load("MenuAnimationController") as RuntimeAnimatorController;
        // The parent box animates with the wrestler's avatar, so the box's Animator drives the
        // child's bones.
        parentBox.GetComponent<Animator>().avatar = enemy.GetComponent<Animator>().avatar;

        enemy.transform.localScale = Vector3.one;
        enemy.transform.localPosition = Vector3.zero;
        enemy.transform.localEulerAngles = Vector3.zero;

        parentBox.transform.localPosition = tPlayer.position;
        parentBox.transform.eulerAngles = tPlayer.rotation;
        parentBox.transform.localScale = tPlayer.scale;
        Vector3 newRotation = new Vector3(tPlayer.rotation.x, tPlayer.rotation.y - 50f, tPlayer.rotation.z);

        if (PrefabsContainer.instance.gameConstants.mode == GameConstants.GameMode.MAP_MATCH || PrefabsContainer.instance.gameConstants.mode == GameConstants.GameMode.BELT_MATCH)
        {
            // A belt is attached only in belt matches where the player is not the champion. It
            // hangs from the wrestler's left shoulder bone, found through the humanoid Animator.
            if (PrefabsContainer.instance.gameConstants.mode == GameConstants.GameMode.BELT_MATCH && !PrefabsContainer.instance.gameConstants.IsPlayerChampion())
            {
                // Enemy is the champion in the menu: attach the belt
                GameObject belt = Instantiate(PrefabsContainer.instance.beltPrefabs[2],
                    enemy.GetComponent<Animator>().GetBoneTransform(HumanBodyBones.LeftShoulder));

                // Wrestler indexes 10 and 6 get a fixed local offset and zero rotation for the
                // belt; other wrestlers keep the prefab's own placement.
                if (player == 10 || player == 6)
                {
                    Vector3 v = new Vector3();
                    v.Set(0.024f, 0.009f, -0.015f);
                    belt.transform.localPosition = v;
                    v.Set(0f, 0f, 0f);
                    belt.transform.localEulerAngles = v;
                }
            }
        }
        else
        {
            // Outside map and belt modes the opponent name label shows the name for playerNum.
            team2Name.text = ControllerScript.getPlayerNameInt(playerNum);
        }

        // Stats always come from slot 0, so building each slot sets the same values, taken from
        // the primary opponent.
        setupEnemy(PrefabsContainer.instance.gameConstants.GetSelectedEnemy(0));

    }
    /// <summary>
    /// Averages the four enemy stats after scaling each by 1/100. For example, map level 5 gives
    /// 70, 40, 40, 40, so the slider shows (0.7+0.4+0.4+0.4)/4 = 0.475. It then gives the last
    /// built wrestler the box's controller, rebinds the box Animator and replays the slide.
    /// </summary>
    private void SetupValues()
    {
        strengthSlider.value = ((PrefabsContainer.instance.gameConstants.ENEMY_QUICKNESS_VALUE / 100 +
            PrefabsContainer.instance.gameConstants.ENEMY_DEFENCE_VALUE / 100 +
            (PrefabsContainer.instance.gameConstants.ENEMY_STAMINA_VALUE / 100) +
            PrefabsContainer.instance.gameConstants.ENEMY_STRENGTH_VALUE / 100) / 4);
        enemy.GetComponent<Animator>().runtimeAnimatorController = parentBox.GetComponent<Animator>().runtimeAnimatorController;
        parentBox.GetComponent<Animator>().Rebind();
        transformPlayers();
    }
    /// <summary>
    /// Writes the four shared enemy stats used by SetupValues. Map and belt matches scale them with
    /// the level: level 5 gives 40 for defence, stamina and strength and 70 for quickness. Clash
    /// mode picks by match number, and other modes by opponent index.
    /// </summary>
    void setupEnemy(int OpponentNumber)
    {
        if (PrefabsContainer.instance.gameConstants.mode == GameConstants.GameMode.MAP_MATCH || PrefabsContainer.instance.gameConstants.mode == GameConstants.GameMode.BELT_MATCH)
        {
            PrefabsContainer.instance.gameConstants.ENEMY_DEFENCE_VALUE = 30.0f + PrefabsContainer.instance.gameConstants.MapLevelNo * 2.0f;
            PrefabsContainer.instance.gameConstants.ENEMY_STAMINA_VALUE = 30.0f + PrefabsContainer.instance.gameConstants.MapLevelNo * 2.0f;
            PrefabsContainer.instance.gameConstants.ENEMY_STRENGTH_VALUE = 30.0f + PrefabsContainer.instance.gameConstants.MapLevelNo * 2.0f;
            PrefabsContainer.instance.gameConstants.ENEMY_QUICKNESS_VALUE = 60.0f + PrefabsContainer.instance.gameConstants.MapLevelNo * 2.0f;
        }
        else if (PrefabsContainer.instance.gameConstants.mode == GameConstants.GameMode.CLASHMODE)
        {
            // Matches 2 and 3 share the higher set; match 1 and any other number use the lower
            // one.
            switch (ClashConstants.matchNumber)
            {
                case 1:
                    PrefabsContainer.instance.gameConstants.ENEMY_DEFENCE_VALUE = 75f;
                    PrefabsContainer.instance.gameConstants.ENEMY_STAMINA_VALUE = 85f;
                    PrefabsContainer.instance.gameConstants.ENEMY_STRENGTH_VALUE = 75f;
                    PrefabsContainer.instance.gameConstants.ENEMY_QUICKNESS_VALUE = 70f;
                    break;

                case 2:
                    PrefabsContainer.instance.gameConstants.ENEMY_DEFENCE_VALUE = 90f;
                    PrefabsContainer.instance.gameConstants.ENEMY_STAMINA_VALUE = 85f;
                    PrefabsContainer.instance.gameConstants.ENEMY_STRENGTH_VALUE = 90f;
                    PrefabsContainer.instance.gameConstants.ENEMY_QUICKNESS_VALUE = 75f;
                    break;

                case 3:
                    PrefabsContainer.instance.gameConstants.ENEMY_DEFENCE_VALUE = 90f;
                    PrefabsContainer.instance.gameConstants.ENEMY_STAMINA_VALUE = 85f;
                    PrefabsContainer.instance.gameConstants.ENEMY_STRENGTH_VALUE = 90f;
                    PrefabsContainer.instance.gameConstants.ENEMY_QUICKNESS_VALUE = 75f;
                    break;
                default:
                    PrefabsContainer.instance.gameConstants.ENEMY_DEFENCE_VALUE = 75f;
                    PrefabsContainer.instance.gameConstants.ENEMY_STAMINA_VALUE = 85f;
                    PrefabsContainer.instance.gameConstants.ENEMY_STRENGTH_VALUE = 75f;
                    PrefabsContainer.instance.gameConstants.ENEMY_QUICKNESS_VALUE = 70f;
                    break;
            }

        }
        //Normal Mode
        else
        {
            // Only indexes 0 to 15 have entries; any other index leaves the previous stat values
            // as they were.
            switch (OpponentNumber)
            {
                case 15:
                    PrefabsContainer.instance.gameConstants.ENEMY_DEFENCE_VALUE = 90;
                    PrefabsContainer.instance.gameConstants.ENEMY_STAMINA_VALUE = 85;
                    PrefabsContainer.instance.gameConstants.ENEMY_STRENGTH_VALUE = 90;
                    PrefabsContainer.instance.gameConstants.ENEMY_QUICKNESS_VALUE = 75;

                    break;
                case 14:
                    PrefabsContainer.instance.gameConstants.ENEMY_DEFENCE_VALUE = 90;
                    PrefabsContainer.instance.gameConstants.ENEMY_STAMINA_VALUE = 85;
                    PrefabsContainer.instance.gameConstants.ENEMY_STRENGTH_VALUE = 90;
                    PrefabsContainer.instance.gameConstants.ENEMY_QUICKNESS_VALUE = 75;

                    break;
                case 13:
                    PrefabsContainer.instance.gameConstants.ENEMY_DEFENCE_VALUE = 75;
                    PrefabsContainer.instance.gameConstants.ENEMY_STAMINA_VALUE = 85;
                    PrefabsContainer.instance.gameConstants.ENEMY_STRENGTH_VALUE = 75;
                    PrefabsContainer.instance.gameConstants.ENEMY_QUICKNESS_VALUE = 70;

                    break;
                case 12:
                    PrefabsContainer.instance.gameConstants.ENEMY_DEFENCE_VALUE = 75;
                    PrefabsContainer.instance.gameConstants.ENEMY_STAMINA_VALUE = 85;
                    PrefabsContainer.instance.gameConstants.ENEMY_STRENGTH_VALUE = 75;
                    PrefabsContainer.instance.gameConstants.ENEMY_QUICKNESS_VALUE = 70;

                    break;

                case 11:
                    PrefabsContainer.instance.gameConstants.ENEMY_DEFENCE_VALUE = 60;
                    PrefabsContainer.instance.gameConstants.ENEMY_STAMINA_VALUE = 70;
                    PrefabsContainer.instance.gameConstants.ENEMY_STRENGTH_VALUE = 50;
                    PrefabsContainer.instance.gameConstants.ENEMY_QUICKNESS_VALUE = 55;

                    break;
                case 10:
                    PrefabsContainer.instance.gameConstants.ENEMY_DEFENCE_VALUE = 80;
                    PrefabsContainer.instance.gameConstants.ENEMY_STAMINA_VALUE = 75;
                    PrefabsContainer.instance.gameConstants.ENEMY_STRENGTH_VALUE = 80;
                    PrefabsContainer.instance.gameConstants.ENEMY_QUICKNESS_VALUE = 75;

                    break;
                case 9:
                    PrefabsContainer.instance.gameConstants.ENEMY_DEFENCE_VALUE = 72;
                    PrefabsContainer.instance.gameConstants.ENEMY_STAMINA_VALUE = 70;
                    PrefabsContainer.instance.gameConstants.ENEMY_STRENGTH_VALUE = 65;
                    PrefabsContainer.instance.gameConstants.ENEMY_QUICKNESS_VALUE = 67;

                    break;
                case 8:
                    PrefabsContainer.instance.gameConstants.ENEMY_DEFENCE_VALUE = 75;
                    PrefabsContainer.instance.gameConstants.ENEMY_STAMINA_VALUE = 85;
                    PrefabsContainer.instance.gameConstants.ENEMY_STRENGTH_VALUE = 75;
                    PrefabsContainer.instance.gameConstants.ENEMY_QUICKNESS_VALUE = 70;

                    break;

                case 7:
                    PrefabsContainer.instance.gameConstants.ENEMY_DEFENCE_VALUE = 70;
                    PrefabsContainer.instance.gameConstants.ENEMY_STAMINA_VALUE = 80;
                    PrefabsContainer.instance.gameConstants.ENEMY_STRENGTH_VALUE = 60;
                    PrefabsContainer.instance.gameConstants.ENEMY_QUICKNESS_VALUE = 60;

                    break;
                case 6:
                    PrefabsContainer.instance.gameConstants.ENEMY_DEFENCE_VALUE = 65;
                    PrefabsContainer.instance.gameConstants.ENEMY_STAMINA_VALUE = 65;
                    PrefabsContainer.instance.gameConstants.ENEMY_STRENGTH_VALUE = 60;
                    PrefabsContainer.instance.gameConstants.ENEMY_QUICKNESS_VALUE = 60;

                    break;

                case 5:
                    PrefabsContainer.instance.gameConstants.ENEMY_DEFENCE_VALUE = 50;
                    PrefabsContainer.instance.gameConstants.ENEMY_STAMINA_VALUE = 60;
                    PrefabsContainer.instance.gameConstants.ENEMY_STRENGTH_VALUE = 40;
                    PrefabsContainer.instance.gameConstants.ENEMY_QUICKNESS_VALUE = 50;

                    break;
                case 4:
                    PrefabsContainer.instance.gameConstants.ENEMY_DEFENCE_VALUE = 45;
                    PrefabsContainer.instance.gameConstants.ENEMY_STAMINA_VALUE = 40;
                    PrefabsContainer.instance.gameConstants.ENEMY_STRENGTH_VALUE = 30;
                    PrefabsContainer.instance.gameConstants.ENEMY_QUICKNESS_VALUE = 45;

                    break;
                case 3:
                    PrefabsContainer.instance.gameConstants.ENEMY_DEFENCE_VALUE = 40;
                    PrefabsContainer.instance.gameConstants.ENEMY_STAMINA_VALUE = 30;
                    PrefabsContainer.instance.gameConstants.ENEMY_STRENGTH_VALUE = 25;
                    PrefabsContainer.instance.gameConstants.ENEMY_QUICKNESS_VALUE = 40;

                    break;
                case 2:
                    PrefabsContainer.instance.gameConstants.ENEMY_DEFENCE_VALUE = 30;
                    PrefabsContainer.instance.gameConstants.ENEMY_STAMINA_VALUE = 40;
                    PrefabsContainer.instance.gameConstants.ENEMY_STRENGTH_VALUE = 35;
                    PrefabsContainer.instance.gameConstants.ENEMY_QUICKNESS_VALUE = 40;

                    break;
                case 1:
                    PrefabsContainer.instance.gameConstants.ENEMY_DEFENCE_VALUE = 40;
                    PrefabsContainer.instance.gameConstants.ENEMY_STAMINA_VALUE = 30;
                    PrefabsContainer.instance.gameConstants.ENEMY_STRENGTH_VALUE = 25;
                    PrefabsContainer.instance.gameConstants.ENEMY_QUICKNESS_VALUE = 40;

                    break;
                case 0:
                    PrefabsContainer.instance.gameConstants.ENEMY_DEFENCE_VALUE = 40;
                    PrefabsContainer.instance.gameConstants.ENEMY_STAMINA_VALUE = 30;
                    PrefabsContainer.instance.gameConstants.ENEMY_STRENGTH_VALUE = 25;
                    PrefabsContainer.instance.gameConstants.ENEMY_QUICKNESS_VALUE = 40;
                    break;
            }
        }

    }
    /// <summary>
    /// Jumps the menu player 2 units along x and 4 back along z, and the opponent 12 back along x
    /// and 3 back along z, then tweens each to its stored home x and z over 0.175 seconds. Before
    /// OnShow has run, those homes are zero vectors.
    /// </summary>
    void transformPlayers()
    {
        if (myPlayer)
        {
            myPlayer.transform.position = new Vector3(player.x + 2, player.y, player.z - 4);
            iTween.MoveTo(myPlayer, iTween.Hash("x", player.x, "z", player.z, "easetype", iTween.EaseType.easeInOutSine, "time", 0.175));
        }

        if (opponentPlayer)
        {
            opponentPlayer.transform.position = new Vector3(aiPlayer.x - 12, aiPlayer.y, aiPlayer.z - 3);
            iTween.MoveTo(opponentPlayer, iTween.Hash("x", aiPlayer.x, "z", aiPlayer.z, "easetype", iTween.EaseType.easeInOutSine, "time", 0.175));
        }
    }
    /// <summary>
    /// Loads the gameplay scene, then destroys the whole root hierarchy this menu belongs to.
    /// </summary>
    public void startMatchButtonClicked()
    {
        ControllerScript.LoadGamePlayScene();
        Destroy(transform.root.gameObject);
    }
    void AlertDialogConfirmButtonClicked()
    {
        // The handler removes itself from the static event, so each subscription fires at most
        // once.
        InsufficientAmountDialogListener.AlertDialogConfirmButtonClicked -= AlertDialogConfirmButtonClicked;

    }

    /// <summary>
    /// Only code outside this class can set these; OpenMenu(string) reads them.
    /// </summary>
    public string changeNext { private get; set; }
    public bool changePrevios { private get; set; }

    /// <summary>
    /// Adds a component of the original's runtime type to destination and copies its public fields
    /// by reflection. Before that, it destroys the Animator on this object, whatever the arguments
    /// are.
    /// </summary>
    Component CopyComponent(Component original, GameObject destination)
    {
        System.Type type = original.GetType();
        Destroy(this.gameObject.GetComponent<Animator>());
        Component copy = destination.AddComponent(type);
        System.Reflection.FieldInfo[] fields = type.GetFields();
        foreach (System.Reflection.FieldInfo field in fields)
        {
            field.SetValue(copy, field.GetValue(original));
        }
        return copy;
    }
    void playerEffects()
    {
        int i = UnityEngine.Random.Range(0, 8);
        if (i > 1 && i < 6)
        {
            i = 1;
        }
    }
    /// <summary>
    /// Finds the menu entry by name in the shared menus asset and opens it through UIManager,
    /// logging when no entry matches.
    /// </summary>
    public void OpenMenu(string menu)
    {

        MenuItems menuItem = UIManager.instance.allMenusAsset.Menus.Find(x => x.menuName == menu);
        if (menuItem != null)
        {
            Debug.Log("Opening menu : " + menuItem.menu);
            // A null changeNext also passes this test, so only an empty string skips the lookup.
            if (changeNext != string.Empty)
            {
                MenuItems nextMenuItem = UIManager.instance.allMenusAsset.Menus.Find(x => x.menuName == changeNext);
                if (nextMenuItem != null)
                {
                    // Makes the menu named by changeNext the next one, changing the shared menu
                    // asset for later opens too.
                    menuItem.nextMenu = nextMenuItem.menu;
                }
            }
            if (changePrevios)
            {
                // Makes the current menu the target of the back action for this entry, which also
                // changes the shared asset.
                menuItem.previosMenu = UIManager.instance.currentMenu;
            }
            UIManager.instance.OpenMenu(menuItem.menu, menuItem.MenuPrefab, true);
        }
        else
        {
            Debug.Log("Could not find the Menu");
        }
    }

    public void DestroyEnemyPlayers()
    {
        Destroy(enemy);
    }
    /// <summary>
    /// Opens a menu by its position in the menus list, passing no prefab, so the index must be
    /// within the list's range.
    /// </summary>
    public void OpenMenu(int menu)
    {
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
