/*
 * Turns the fight HUD's button presses into player attacks, combos and tag-team substitutions, and
 * keeps the combo and substitute buttons in step with shared state held in
 * PrefabsContainer.instance.gameConstants. Each attack button first passes isAttackAllowed, which
 * needs both fighters idle and the cooldown run by Allow_AttackOrNot to have expired. It then
 * calls playerCombat.CallAttack with an index from the gameConstants attack tables and restarts
 * that cooldown. A combo press goes through AttackCombo, which either plays at once or sets the
 * player sprinting and lets Update fire playComboAnimation once the enemy is in reach.
 * Substitution runs Substitute, substitutionPressed, the switchPlayers coroutine and then
 * resetSubstitutions, with player slots counted from 1; tutorial mode takes separate branches and
 * reports progress with SendMessage.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ActionSwipeListener : MonoBehaviour
{
    /// <summary>
    /// The three component references below are fetched at runtime from
    /// LevelManager.instance.currentPlayer, by OnGameStarted, by the tutorial branch of Start and
    /// by the reference refresh in Update, so they stay null until one of those has run.
    /// </summary>
    [HideInInspector]
    public playerCombat playerCombatScript;
    [HideInInspector]
    public playerAnimation playeranimation;
    [HideInInspector]
    public playerMovement pm;
    [HideInInspector]
    public int clickCount;
    [HideInInspector]
    public int totalCombo;
    /// <summary>
    /// Countdown in seconds. While AttackAvailable is false, Update subtracts frame time from it
    /// and sets AttackAvailable once it reaches zero.
    /// </summary>
    float spanAttackTime;
    bool AttackAvailable;


    public GameObject[] players;
    public GameObject enemy;
    public GameObject player;
    public GameObject primaryPlayer;
    public GameObject comboButton;
    public GameObject defendButton;

    /// <summary>
    /// Distance between enemy and player, recomputed every frame in Update while both references
    /// are set.
    /// </summary>
    float playerEnemyGap;

    [Header("For Substitution")]
    public bool isSubstitutionTriggered;
    /// <summary>
    /// True between EnableAllSubs and DisableAllSubs. Update only runs the subTiming countdown
    /// while this is false.
    /// </summary>
    bool isSubActive;
    public string[] Combos;

    public List<int> SelectedCombos = new List<int>(); // contains indexes of whole combolist

    /// <summary>
    /// Combo entries with a comboNumber and a remaining count. DecrementCombo removes entries whose
    /// count reaches zero and saves the list through SaveDataToJson, which stores at most 10 of
    /// them.
    /// </summary>
    public List<ComboData> MyCombosData = new List<ComboData>();

    int totalCombos;
    /// <summary>
    /// Random.Range(int, int) excludes its upper bound, so with 12 combos the tutorial pick in
    /// Start lands on 0 to 11.
    /// </summary>
    public int minComboNumber;
    public int maxComboNumber;
    public bool isComboButtonActive;
    public bool playingCombo;
    public GameObject ActionSwipeButtons;
    public GameObject ActionButtons;
    /// <summary>
    /// Seconds left on the attack cooldown. Each attack sets it to attackRatio, and
    /// Allow_AttackOrNot counts it down every frame.
    /// </summary>
    public float timeForNextAttack;
    public float attackRatio;
    public bool canAttack;
    GameObject joystick;
    /// <summary>
    /// Far is set by AttackCombo when the player must sprint to reach the enemy, and cleared in
    /// Update once pm.distanceFromEnemy drops below distanceTillSprint. calledCombo marks that a
    /// combo is waiting for that moment.
    /// </summary>
    bool Far;
    bool calledCombo;

    /// <summary>
    /// These press counters are only incremented in tutorial mode, where they choose which attack
    /// comes next and which tutorial message is sent.
    /// </summary>
    [HideInInspector]
    public int punchesButtonPressed;
    [HideInInspector]
    public int jabButtonPressed;
    [HideInInspector]
    public int kickButtonPressed;
    [HideInInspector]
    public int cutPunchButtonPressed;

    /// <summary>
    /// Set only by the first Awake. A later copy still runs its own Awake and Start but leaves
    /// instance pointing at the first one.
    /// </summary>
    public static ActionSwipeListener instance;

    [Header("To Save info of current enemies - Changes at runtime")]
    public int[] myEnemies;
    public int current_Enemy;
    public int sub_Enemy;

    [Header("To Save info of current Players - Changes at runtime")]
    public int[] myPlayers;
    public int current_Player;
    public int sub_Player;

    /// <summary>
    /// Rebuilds gameConstants.SelectedCombos before Start runs: the list is cleared, then three
    /// entries from row myPlayerIndex of playerCombos are added. AttackCombo later reads this list
    /// by combo button index, so buttons 0 to 2 map to these three entries in order.
    /// </summary>
    private void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        PrefabsContainer.instance.gameConstants.SelectedCombos.Clear();
        var myPlayerIndex = PrefabsContainer.instance.gameConstants.GetSelectedPlayer(0);
        for (int i = 0; i < 3; i++)
        {
            PrefabsContainer.instance.gameConstants.SelectedCombos.Add(PrefabsContainer.instance.gameConstants.playerCombos[myPlayerIndex, i]);
        }
    }

    // Use this for initialization
    IEnumerator Start()
    {
        // The combo names are copied into this component's own array, and its length sets the
        // random combo range below.
        Combos = new string[PrefabsContainer.instance.gameConstants.Combos.Length];
        for (int i = 0; i < PrefabsContainer.instance.gameConstants.Combos.Length; i++)
        {
            Combos[i] = PrefabsContainer.instance.gameConstants.Combos[i];
        }
        totalCombos = Combos.Length;
        minComboNumber = 0;
        maxComboNumber = totalCombos;

        attackRatio = PrefabsContainer.instance.gameConstants.playerAttackRatio;

        // Outside the tutorial, substitute buttons start disabled. Update enables them again once
        // its 10 second subTiming countdown has run out.
        if (PrefabsContainer.instance.gameConstants.mode != GameConstants.GameMode.TUTORIAL)
        {
            DisableAllSubs();
        }

        // The tutorial lookups below run 0.1 seconds after Start begins rather than in its first
        // frame. They bind combat, animation and movement components to
        // LevelManager.instance.currentPlayer and point the enemy AI at that player.
        yield return new WaitForSeconds(0.1f);
        if (PrefabsContainer.instance.gameConstants.mode == GameConstants.GameMode.TUTORIAL)
        {
            players = GameObject.FindGameObjectsWithTag("MyPlayer");
            enemy = GameObject.FindGameObjectWithTag("OponentTeam");
            playerCombatScript = LevelManager.instance.currentPlayer.GetComponent<playerCombat>();
            playeranimation = LevelManager.instance.currentPlayer.GetComponent<playerAnimation>();
            pm = LevelManager.instance.currentPlayer.GetComponent<playerMovement>();
            enemy.GetComponent<AiScript>().player = LevelManager.instance.currentPlayer;
            player = players[0];
        }

        if (HUDMenu.Share)
        {
            joystick = HUDMenu.Share.joystick;
        }
        if (PrefabsContainer.instance.gameConstants.mode == GameConstants.GameMode.TUTORIAL)
        {
            comboNumber = Random.Range(minComboNumber, maxComboNumber);
        }

        if (PrefabsContainer.instance.gameConstants.mode != GameConstants.GameMode.TUTORIAL)
        {
            ActionSwipeButtons.SetActive(false);
            ActionButtons.SetActive(true);
        }
        else
        {
            ActionSwipeButtons.SetActive(false);
        }
        // OnEnable has already called this before Start. Calling it again rebuilds myPlayers and
        // resets current_Player to 1.
        InitialiseSubButtons();

        // In a rumble game every button is hidden and then only index 0 of each array is switched
        // back on, however many passes the second loop makes. In other non-tutorial games the
        // first TotalPlayers buttons are shown: with TotalPlayers 3, indices 0, 1 and 2 are active
        // and the rest stay hidden. Both arrays need at least TotalPlayers entries.
        if (PrefabsContainer.instance.gameConstants.isPlayingRumbleGame)
        {
            for (int i = 0; i < substituteButtons.Length; i++)
            {
                substituteButtons[i].SetActive(false);
                enemySubButtons[i].SetActive(false);
            }
            for (int i = 0; i < PrefabsContainer.instance.gameConstants.TotalPlayers; i++)
            {
                substituteButtons[0].SetActive(true);
                enemySubButtons[0].SetActive(true);
            }
        }
        else if (PrefabsContainer.instance.gameConstants.mode != GameConstants.GameMode.TUTORIAL)
        {
            for (int i = 0; i < substituteButtons.Length; i++)
            {
                substituteButtons[i].SetActive(false);
                enemySubButtons[i].SetActive(false);
            }
            for (int i = 0; i < PrefabsContainer.instance.gameConstants.TotalPlayers; i++)
            {
                substituteButtons[i].SetActive(true);
                enemySubButtons[i].SetActive(true);
            }
        }
    }

    /// <summary>
    /// Outside the tutorial this rebuilds the player slot data and the enemy avatars and life bars
    /// each time the object is enabled.
    /// </summary>
    private void OnEnable()
    {
        if (PrefabsContainer.instance.gameConstants.mode != GameConstants.GameMode.TUTORIAL)
        {
            InitialiseSubButtons();
            InitialiseEnemySubs();
            // With fewer than 5 players, children of substituteButton at index TotalPlayers and
            // above are hidden, so with 3 players children 3 and 4 go off. A rumble game then
            // forces child 0 on and child 1 off, and the enemy substitute button is hidden.
            if (PrefabsContainer.instance.gameConstants.TotalPlayers < 5)
            {
                if (substituteButton != null)
                {
                    for (int i = 0; i < substituteButton.transform.childCount; i++)
                    {
                        if (i >= PrefabsContainer.instance.gameConstants.TotalPlayers)
                        {
                            substituteButton.transform.GetChild(i).gameObject.SetActive(false);
                        }
                    }
                }

                if (PrefabsContainer.instance.gameConstants.isPlayingRumbleGame)
                {
                    substituteButton.transform.GetChild(0).gameObject.SetActive(true);
                    substituteButton.transform.GetChild(1).gameObject.SetActive(false);
                }
                enemySubstituteButton.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Rebinds combat, animation and movement references to LevelManager.instance.currentPlayer and
    /// makes the enemy AI target that player. player is set to the first object returned for the
    /// MyPlayer tag.
    /// </summary>
    public void OnGameStarted()
    {
        players = GameObject.FindGameObjectsWithTag("MyPlayer");
        enemy = GameObject.FindGameObjectWithTag("OponentTeam");
        playerCombatScript = LevelManager.instance.currentPlayer.GetComponent<playerCombat>();
        playeranimation = LevelManager.instance.currentPlayer.GetComponent<playerAnimation>();
        pm = LevelManager.instance.currentPlayer.GetComponent<playerMovement>();
        enemy.GetComponent<AiScript>().player = LevelManager.instance.currentPlayer;
        player = players[0];
    }

    /// <summary>
    /// An attack is allowed only when the enemy AI state and the player state are both idle and the
    /// cooldown has set canAttack. Setting either state to anything else, substitute included,
    /// blocks every button that checks this.
    /// </summary>
    bool isAttackAllowed()
    {
        if (AiScript.currentState != AiScript.EnemyState.idle || playerCombat.currentState != playerCombat.myPlayerState.idle || !canAttack)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Called every frame from Update. With attackRatio 0.5 at 60 frames per second, canAttack
    /// stays false for about 30 frames after an attack. Both checks run in the same call, so
    /// canAttack turns true in the same frame the timer reaches zero.
    /// </summary>
    void Allow_AttackOrNot()
    {
        if (timeForNextAttack > 0)
        {
            timeForNextAttack -= Time.deltaTime;
            canAttack = false;
        }
        if (timeForNextAttack <= 0)
        {
            canAttack = true;
        }
    }

    void SwapEnemies()
    {
        var temp = current_Enemy;
        current_Player = sub_Player;
        sub_Player = temp;
    }

    public Image[] enemyAvatars;
    public Image[] enemySubProgress;
    void ShowEnemyAvatars()
    {
        int index = myPlayers[current_Player - 1] - 1;
        int subIndex = myPlayers[sub_Player - 1] - 1;

        enemySubButtons[current_Player - 1].transform.GetChild(0).GetComponent<Image>().sprite = PrefabsContainer.instance.playerAvatars[index];
        subAvatar[sub_Player - 1].transform.GetChild(0).GetComponent<Image>().sprite = PrefabsContainer.instance.playerAvatars[subIndex];
    }

    /// <summary>
    /// Each of the first TotalPlayers enemy slots gets its avatar and a life bar scaled from 0–100
    /// to 0–1, so a life of 75 gives fillAmount 0.75.
    /// </summary>
    void InitialiseEnemySubs()
    {
        for (int i = 0; i < PrefabsContainer.instance.gameConstants.TotalPlayers; i++)
        {
            enemyAvatars[i].sprite = PrefabsContainer.instance.playerAvatars[PrefabsContainer.instance.gameConstants.GetSelectedEnemy(i)];
            enemySubProgress[i].fillAmount = PrefabsContainer.instance.gameConstants.Enemies_Life[i] / 100f;
        }
    }

    /// <summary>
    /// Enemy_SelectedSubstitute and Enemy_CurrentActive count from 1. The bench slot takes the
    /// outgoing enemy's avatar and life, and slot 0 takes the incoming one's avatar. With active 1
    /// and substitute 3, slot 2 shows enemy index 0 and slot 0 shows enemy index 2.
    /// </summary>
    public void UpdateEnemySubs()
    {
        enemyAvatars[PrefabsContainer.instance.gameConstants.Enemy_SelectedSubstitute - 1].sprite = PrefabsContainer.instance.playerAvatars[PrefabsContainer.instance.gameConstants.GetSelectedEnemy(PrefabsContainer.instance.gameConstants.Enemy_CurrentActive - 1)];
        enemySubProgress[PrefabsContainer.instance.gameConstants.Enemy_SelectedSubstitute - 1].fillAmount = PrefabsContainer.instance.gameConstants.Enemies_Life[PrefabsContainer.instance.gameConstants.Enemy_CurrentActive - 1] / 100f;
        enemyAvatars[0].sprite = PrefabsContainer.instance.playerAvatars[PrefabsContainer.instance.gameConstants.GetSelectedEnemy(PrefabsContainer.instance.gameConstants.Enemy_SelectedSubstitute - 1)];
    }

    // Sub Buttons & Avatars
    [Header("Enemies")]
    public GameObject enemySubstituteButton;
    public GameObject[] enemySubButtons;
    [Header("Players")]
    public GameObject[] substituteButtons; // it's an array but ideally will contain only one button as well
    public Image[] subAvatar; // These are the images for sub buttons
    public Image[] subProgress; // These are the images for sub buttons

    /// <summary>
    /// Builds myPlayers with one selected player per slot and puts current_Player back on slot 1.
    /// </summary>
    void InitialiseSubButtons()
    {
        // Check for selected players
        myPlayers = new int[PrefabsContainer.instance.gameConstants.TotalPlayers];
        for (int i = 0; i < PrefabsContainer.instance.gameConstants.TotalPlayers; i++)
        {
            myPlayers[i] = PrefabsContainer.instance.gameConstants.GetSelectedPlayer(i);
            float progress = PrefabsContainer.instance.gameConstants.Players_Life[i] / 100f;
        }
        current_Player = 1;
    }

    /// <summary>
    /// Makes the first TotalPlayers children of substituteButton non-interactable, hides
    /// letMeInImage and clears isSubActive, which lets Update's 10 second re-enable countdown run.
    /// EnableAllSubs below reverses each of these steps.
    /// </summary>
    public void DisableAllSubs()
    {
        for (int i = 0; i < PrefabsContainer.instance.gameConstants.TotalPlayers; i++)
        {
            substituteButton.transform.GetChild(i).GetComponent<Button>().interactable = false;
            letMeInImage.SetActive(false);
        }
        isSubActive = false;
    }
    public void EnableAllSubs()
    {
        for (int i = 0; i < PrefabsContainer.instance.gameConstants.TotalPlayers; i++)
        {
            substituteButton.transform.GetChild(i).GetComponent<Button>().interactable = true;
            letMeInImage.SetActive(true);
        }
        isSubActive = true;
    }

    /// <summary>
    /// Generic swap of two variables passed by reference, used by SwapPlayers for both the slot
    /// numbers and the button names.
    /// </summary>
    public static void Swap<T>(ref T lhs, ref T rhs)
    {
        T temp = lhs;
        lhs = rhs;
        rhs = temp;
    }

    /// <summary>
    /// The bench button last pressed. Substitute sets it, SwapPlayers renames it and
    /// ShowPlayerAvatars redraws its child images.
    /// </summary>
    [SerializeField]
    private GameObject subButtonPressed;

    /// <summary>
    /// Swaps the active and bench slots, then swaps the names of the main substitute button and the
    /// pressed button so each name matches its new slot. With current 1 and button "3" pressed,
    /// current becomes 3 and sub 1, the main button is named "3" and the pressed one "1", so the
    /// next press of that button calls player 1 back.
    /// </summary>
    void SwapPlayers()
    {
        Swap<int>(ref current_Player, ref sub_Player);

        string tempString = substituteButtons[0].name;
        string subString = subButtonPressed.name;

        Swap<string>(ref tempString, ref subString);

        substituteButtons[0].name = tempString;
        subButtonPressed.name = subString;
    }

    /// <summary>
    /// A stored player value minus one gives the avatar index, so a myPlayers value of 3 shows
    /// playerAvatars[2]. The active player's avatar and life go to subAvatar[0] and subProgress[0].
    /// The benched player's avatar goes to the pressed button's child 0, and its life bar to the
    /// first child of child 1.
    /// </summary>
    void ShowPlayerAvatars()
    {
        int index = myPlayers[current_Player - 1] - 1;
        int subIndex = myPlayers[sub_Player - 1] - 1;

        subAvatar[0].sprite = PrefabsContainer.instance.playerAvatars[index];
        subButtonPressed.transform.GetChild(0).GetComponent<Image>().sprite = PrefabsContainer.instance.playerAvatars[subIndex];

        subProgress[0].fillAmount = PrefabsContainer.instance.gameConstants.Players_Life[current_Player - 1] / 100f;
        subButtonPressed.transform.GetChild(1).transform.GetChild(0).GetComponent<Image>().fillAmount = PrefabsContainer.instance.gameConstants.Players_Life[sub_Player - 1] / 100f;
    }

    /// <summary>
    /// check and checkTime bound Update's reference refresh to about 3 seconds after a
    /// MainPlayer-tagged object first appears.
    /// </summary>
    bool check;
    float checkTime;
    Vector3 subPlayerPosition;
    Vector3 curPlayerPosition;

    /// <summary>
    /// The button's name must parse as an integer: int.Parse throws a FormatException for anything
    /// else, and the value is taken as a slot counted from 1. sub_Player and SelectedSubstitute are
    /// written before substitutionPressed checks isAttackAllowed, so they change even when that
    /// call returns early. The chair collider is switched off and on within the same call.
    /// </summary>
    public void Substitute(GameObject subButton)
    {
        subPlayerPosition = LevelManager.instance.substitutePlayer.transform.position;
        curPlayerPosition = LevelManager.instance.player.transform.position;

        int selected = int.Parse(subButton.name);

        sub_Player = selected;
        PrefabsContainer.instance.gameConstants.SelectedSubstitute = selected;
        substitutionPressed();
        subButtonPressed = subButton;

        ChairController._instance.colliderThis.enabled = false;
        ChairController._instance.colliderThis.enabled = true;
    }

    /// <summary>
    /// Returns without effect unless isAttackAllowed passes. After that, the player state becomes
    /// substitute, which fails isAttackAllowed for the attack buttons until it is reset;
    /// AttackCombo is the one path that still runs in that state. Outside the tutorial it also
    /// hides the joystick and action buttons and disables the substitute buttons.
    /// </summary>
    public void substitutionPressed()
    {
        if (!isAttackAllowed())
        {
            return;
        }

        playerCombat.currentState = playerCombat.myPlayerState.substitute;

        if (PrefabsContainer.instance.gameConstants.mode == GameConstants.GameMode.TUTORIAL)
        {
            SendMessage("SwitchPerformed");
        }
        if (PrefabsContainer.instance.gameConstants.mode == GameConstants.GameMode.TUTORIAL)
        {
            PrefabsContainer.instance.gameConstants.inTutotialSubstitute = true;
        }

        else
        {
            HUDMenu.Share.HideJoystick();
            ActionButtons.SetActive(false);
            isSubstitutionTriggered = true;
            DisableAllSubs();
        }

        LevelManager.instance.substitute = true;
        playerCombat.instance.GetComponent<playerMovement>().shouldRotate = false;
        AiWeaponController._instance.DisableCollider();
    }

    public void substitutionReleased()
    {
        if (PrefabsContainer.instance.gameConstants.ComboCheck)
        {
            return;
        }
        if (AiAnimation.Share && AiAnimation.Share.isPlayingImpactAnimation())
        {
            return;
        }
        if (PrefabsContainer.instance.gameConstants.EnemyComboStatus)
        {
            return;
        }
        if (playeranimation.gettingUp)
        {
            return;
        }
        if (AiAnimation.Share && AiAnimation.Share.isPlayingPunchAnimation())
        {
            return;
        }

        if (PrefabsContainer.instance.gameConstants.enemyCalledTheAttack)
        {
            return;
        }

        if (PrefabsContainer.instance.gameConstants.enemyCanAttackWithWeapon)
        {
            return;
        }

        if (PrefabsContainer.instance.gameConstants.enemyAttackingWithWeapon || PrefabsContainer.instance.gameConstants.attackingWithWeapon)
        {
            return;
        }
    }

    /// <summary>
    /// Triggered when the substitution button is pressed: the outgoing character leaves and the incoming character is set up.
    /// </summary>
    /// <returns></returns>
    /// 
    public IEnumerator switchPlayers()
    {
        // The player's controller stays disabled while the player is moved by transform, and is
        // turned back on by ChangePosition or resetSubstitutions.
        AiWeaponController._instance.EnableCollider();
        playerMovement._instance.controller.enabled = false;

        PrefabsContainer.instance.gameConstants.isSubsituted = true;
        SubstitutePlayerManager.instance.SetPositionForSub();
        // The outgoing player is placed at the incoming position of the second entry in
        // substitutePositions.
        LevelManager.instance.currentPlayer.transform.position = SubstitutePlayerManager.instance.substitutePositions[1].incoming;

        playerAnimation.Share.animator.SetBool("ringEntry", true);

        // add ringEntry = true to all active players of the substitute team
        var subPlayer = LevelManager.instance.substitutePlayer.GetComponent<PlayerInstantiationScript>();
        // Only the substitute team's players that are active in the hierarchy get ringEntry. The
        // first assignment just gives the variable a starting value before the loop.
        Animator anim = subPlayer.Players[0].GetComponent<Animator>();
        for (int i = 0; i < subPlayer.Players.Count; i++)
        {
            if (subPlayer.Players[i].activeInHierarchy)
            {
                anim = subPlayer.Players[i].GetComponent<Animator>();
                anim.SetBool("ringEntry", true);
            }

        }


        // The swap waits 2 seconds while the ringEntry animations play.
        yield return new WaitForSeconds(2f);

        if (PrefabsContainer.instance.gameConstants.mode != GameConstants.GameMode.TUTORIAL)
        {
            // The swap must come before ShowPlayerAvatars, because that method reads
            // current_Player and sub_Player after the exchange.
            SwapPlayers();
            ShowPlayerAvatars();
        }

        playerAnimation.Share.reEnter = true;
        // For the ones who are inactive and sitting in the substitution.

        try
        {
            GameObject temp = LevelManager.instance.priPlayer;
            // Only LevelManager.Players at index SelectedSubstitute - 1 stays active and the rest
            // are hidden. With SelectedSubstitute 2, only Players[1] remains on.
            for (int i = 0; i < PrefabsContainer.instance.gameConstants.TotalPlayers; i++)
            {
                if (i == PrefabsContainer.instance.gameConstants.SelectedSubstitute - 1)
                {
                    LevelManager.instance.Players[i].SetActive(true);
                }
                else
                {
                    LevelManager.instance.Players[i].SetActive(false);
                }

            }
            EventManager.TriggerEvent(EventManager.instance.FadeAnimate_Event);
            // Get(Create) Avatar of the current player       
            playerAnimation.Share.AssignAvatar();

            // Setup the board according to substitution Animation
            SubstitutePlayerManager.instance.SubstitutePlayer();

            CameraScript.instance.ChangedPlayer();
            playerMovement.canMove = false;

            if (GameObject.FindGameObjectWithTag("PlayerCollider"))
            {
                GameObject.FindGameObjectWithTag("PlayerCollider").GetComponent<ChairController>().setHandsForChair();
            }

            GameObject.FindGameObjectWithTag("MovementFocus").GetComponent<MovementCameraFocus>().setPlayerCamera();

            PrefabsContainer.instance.gameConstants.isSubsituted = true;
        }
        catch (System.Exception ex)
        {
            Debug.Log("-------Exception:" + ex);
        }

        if (PrefabsContainer.instance.gameConstants.mode != GameConstants.GameMode.TUTORIAL)
        {
            StartCoroutine(resetSubstitutions());
        }
        else
        {
            // The tutorial repositions the incoming player after 3 seconds and starts its combo
            // half a second later, at 3.5 seconds.
            SubstitutePlayerManager.instance.SetPositionForIncoming();
            Invoke("ChangePosition", 3f);
            Invoke("AttackCombo", 3.5f);
        }
    }

    /// <summary>
    /// Places the current player at subPositioner's local position and rotation and re-enables the
    /// controller that switchPlayers disabled.
    /// </summary>
    void ChangePosition()
    {
        LevelManager.instance.currentPlayer.transform.localPosition = SubstitutePlayerManager.instance.subPositioner.transform.localPosition;
        LevelManager.instance.currentPlayer.transform.eulerAngles = SubstitutePlayerManager.instance.subPositioner.transform.eulerAngles;
        playerMovement._instance.controller.enabled = true;
    }
    /// <summary>
    /// This is set after all the characters are away, and the remaining player needs to run in into the ring. 
    /// </summary>
    /// <returns></returns>
    /// 
    public IEnumerator resetSubstitutions()
    {
        // Starts after some time, resets the substitution sequence, and fully sets up the player who came in.
        SubstitutePlayerManager.instance.SetPositionForIncoming();
        yield return new WaitForSeconds(0.1f);

        // The substitute slot becomes the active one, and playerLife is loaded from that slot's
        // life counted from 1, so slot 2 reads Players_Life[1].
        PrefabsContainer.instance.gameConstants.CurrentActivePlayer = PrefabsContainer.instance.gameConstants.SelectedSubstitute;
        PrefabsContainer.instance.gameConstants.playerLife = PrefabsContainer.instance.gameConstants.Players_Life[PrefabsContainer.instance.gameConstants.CurrentActivePlayer - 1];

        LevelManager.instance.currentPlayer.transform.localPosition = SubstitutePlayerManager.instance.subPositioner.transform.localPosition;
        LevelManager.instance.currentPlayer.transform.eulerAngles = SubstitutePlayerManager.instance.subPositioner.transform.eulerAngles;
        playerMovement._instance.controller.enabled = true;

        LevelManager.instance.substitute = false;
        yield return new WaitForSeconds(0.2f);
        HUDMenu.Share.ShowJoystick();
        // If the enemy still has more than 11 life, the incoming player opens with a combo. The
        // player state is still substitute here, which AttackCombo lets through even though
        // isAttackAllowed fails. Otherwise the state returns to idle and both substitution flags
        // are cleared.
        if (PrefabsContainer.instance.gameConstants.enemyLife > 11)
        {
            AttackCombo();
        }
        else
        {
            playerCombat.currentState = playerCombat.myPlayerState.idle;
            PrefabsContainer.instance.gameConstants.isSubsituted = PrefabsContainer.instance.gameConstants.substitueInProgress = false;
        }
        // These two after it's complete
        yield return new WaitForSeconds(1f);
        ActionButtons.SetActive(true);
        // One second after that, the action buttons come back, the first object tagged wall is
        // moved to the Environment layer, and pickup items are activated.
        GameObject.FindGameObjectWithTag("wall").layer = LayerMask.NameToLayer("Environment");
        LevelManager.instance.Activate_PickupItems();
    }

    /// <summary>
    /// Seconds left before substitute buttons are re-enabled. It is reset to 10 only when it runs
    /// out, so the time adds up across frames.
    /// </summary>
    float subTiming = 10;
    private void Update()
    {
        // Update does nothing until the game has started, except on an object tagged
        // TutorialManager.
        if (!PrefabsContainer.instance.gameConstants.isGameStarted && gameObject.tag != "TutorialManager")
        {
            return;
        }
        if (!AttackAvailable)
        {
            spanAttackTime -= Time.deltaTime;
            if (spanAttackTime <= 0)
            {
                AttackAvailable = true;
            }
        }

        if (PrefabsContainer.instance.gameConstants.mode != GameConstants.GameMode.TUTORIAL)
        {
            // Outside the tutorial, substitute buttons come back once the current player has spent
            // 10 seconds in total more than 5 units from the SubstitutePlayer-tagged object while
            // they are disabled.
            if (Vector3.Distance(LevelManager.instance.currentPlayer.transform.position, GameObject.FindGameObjectWithTag("SubstitutePlayer").transform.position) > 5 && !isSubActive)
            {
                subTiming -= Time.deltaTime;
                if (subTiming < 0)
                {
                    EnableAllSubs();
                    subTiming = 10;
                }
            }
        }

        // For about 3 seconds after a MainPlayer-tagged object exists, references are fetched
        // again every frame. After that, check stays true and the lookups stop.
        if (GameObject.FindGameObjectWithTag("MainPlayer") && !check)
        {
            players = GameObject.FindGameObjectsWithTag("MyPlayer");
            enemy = GameObject.FindGameObjectWithTag("OponentTeam");
            playerCombatScript = LevelManager.instance.currentPlayer.GetComponent<playerCombat>();
            playeranimation = LevelManager.instance.currentPlayer.GetComponent<playerAnimation>();
            pm = LevelManager.instance.currentPlayer.GetComponent<playerMovement>();

            enemy.GetComponent<AiScript>().player = LevelManager.instance.currentPlayer;
            checkTime += Time.deltaTime;
            if (checkTime > 3f)
            {
                check = true;
                checkTime = 0f;
            }
        }

        if (PrefabsContainer.instance.gameConstants.mode != GameConstants.GameMode.TUTORIAL)
        {
            if (PrefabsContainer.instance.gameConstants.enemyLife > 10 && HUDMenu.Share.playerComboCircle.fillAmount > 0.95f && !PrefabsContainer.instance.gameConstants.isSubsituted && !isSubstitutionTriggered && PrefabsContainer.instance.gameConstants.SelectedCombos.Count > 0)
            {
            }

            else if (PrefabsContainer.instance.gameConstants.enemyLife < 20 && !enemyLowLifeChecked)
            {
                // The first time enemy life is under 20, the combo buttons are disabled and their
                // bars set full, and enemyLowLifeChecked keeps this from repeating. Because the
                // branches are chained, the under-15 branch can only run from the next frame on.
                for (int i = 0; i < comboBtns.Length; i++)
                {
                    comboBtns[i].interactable = false;
                    comboFillbars[i].fillAmount = 1f;
                }
                enemyLowLifeChecked = true;
            }
            else if (PrefabsContainer.instance.gameConstants.enemyLife < 15)
            {
                // Below 15 enemy life, combo buttons are greyed every frame and nearDeath is set,
                // which makes SetFill_1 to SetFill_3 ignore their tween updates until
                // resetAllCombosOnRumble clears it.
                for (int i = 0; i < comboBtns.Length; i++)
                {
                    comboBtns[i].interactable = false;
                    comboFillbars[i].fillAmount = 1f;
                    comboFillbars[i].color = Color.grey;
                    nearDeath = true;
                }
            }
            else if (doGreyCOMBOS)
            {
                // doGreyCOMBOS holds every combo button greyed for the 6 seconds between
                // AttackCombo and ActiveComboBtns.
                for (int i = 0; i < comboBtns.Length; i++)
                {
                    comboBtns[i].interactable = false;
                    comboFillbars[i].fillAmount = 1f;
                    comboFillbars[i].color = Color.grey;
                }
            }
        }

        // When combo is triggered, and the player has to move closer to enemy and get in position in order to throw combo
        if (enemy && player)
        {
            playerEnemyGap = Vector3.Distance(enemy.transform.position, player.transform.position);
        }
        Allow_AttackOrNot();
        // AttackCombo set distanceTillSprint to the attack's reach plus sprintOffset, so Far
        // clears once the sprinting player gets that close.
        if (pm && pm.distanceFromEnemy < playerMovement._instance.distanceTillSprint)
        {
            Far = false;
        }

        // A pending combo fires as soon as the player is close enough, but waits while the enemy
        // plays an impact animation or its own combo. playComboAnimation uses the attackType that
        // AttackCombo already chose.
        if (!Far && calledCombo)
        {
            if (AiAnimation.Share && AiAnimation.Share.isPlayingImpactAnimation() || PrefabsContainer.instance.gameConstants.EnemyComboStatus)
            {
                return;
            }
            if (PrefabsContainer.instance.gameConstants.mode != GameConstants.GameMode.TUTORIAL && !TestCombo)
            {
                comboNumber = comboBtnPressed;
            }
            else if (!TestCombo)
            {
                comboNumber = Random.Range(0, 15);
            }
            playComboAnimation();
            calledCombo = false;
        }
    }

    /// <summary>
    /// A delay of 0 becomes 0.5 seconds. Outside the tutorial, a second call while weaponEnabled is
    /// already true is ignored, so only one AttackChair is scheduled; that path also sets the
    /// player state to weapon.
    /// </summary>
    public void AttackChair_Sec(float sec)
    {
        if (PrefabsContainer.instance.gameConstants.mode == GameConstants.GameMode.TUTORIAL)
        {
            PrefabsContainer.instance.gameConstants.weaponEnabled = true;
            ChairController._instance.AttackChairButtonCalled();
            if (sec == 0f)
                sec = .5f;
            Invoke("AttackChair", sec);
        }
        else
        {
            if (PrefabsContainer.instance.gameConstants.weaponEnabled)
                return;
            playerCombat.currentState = playerCombat.myPlayerState.weapon;
            PrefabsContainer.instance.gameConstants.weaponEnabled = true;
            ChairController._instance.AttackChairButtonCalled();
            if (sec == 0f)
                sec = .5f;
            Invoke("AttackChair", sec);
        }
    }
    /// <summary>
    /// Sets the chair controller's flag that the weapon attack has finished.
    /// </summary>
    void weaponAttackProcessComplete()
    {
        ChairController._instance.weaponAttackCompleted = true;
    }
    /// <summary>
    /// Plays the table attack when the weapon is a table and the chair attack otherwise, then
    /// restarts the attack cooldown. Tutorial mode also reports the step and clears
    /// weaponAttackCompleted first.
    /// </summary>
    public void AttackChair()
    {
        if (PrefabsContainer.instance.gameConstants.mode == GameConstants.GameMode.TUTORIAL)
        {
            SendMessage("WeaponAttackPerformed");

            PrefabsContainer.instance.gameConstants.attackingWithWeapon = true;
            ChairController._instance.weaponAttackCompleted = false;
            int attackType = PrefabsContainer.instance.gameConstants.Chair_Attack;
            if (PrefabsContainer.instance.gameConstants.isWeaponTable)
                attackType = PrefabsContainer.instance.gameConstants.Table_Attack;
            playerCombatScript.CallAttack(attackType);
            timeForNextAttack = attackRatio;
        }
        else
        {
            PrefabsContainer.instance.gameConstants.attackingWithWeapon = true;
           
            int attackType = PrefabsContainer.instance.gameConstants.Chair_Attack;
            if (PrefabsContainer.instance.gameConstants.isWeaponTable)
                attackType = PrefabsContainer.instance.gameConstants.Table_Attack;

            playerCombatScript.CallAttack(attackType);
            timeForNextAttack = attackRatio;
            if (PrefabsContainer.instance.gameConstants.mode == GameConstants.GameMode.TUTORIAL)
            {
                SendMessage("WeaponAttackPerformed");
            }
        }
    }

    /// <summary>
    /// Each of these attack methods clears canAttack at once, so a second press fails
    /// isAttackAllowed before Update's cooldown check runs. Jab uses Attack_Simple[1].
    /// </summary>
    public void AttackJab()
    {
        canAttack = false;
        playerCombatScript.CallAttack(PrefabsContainer.instance.gameConstants.Attack_Simple[1]);
        timeForNextAttack = attackRatio;
        if (PrefabsContainer.instance.gameConstants.mode == GameConstants.GameMode.TUTORIAL)
        {
            if (jabButtonPressed > 1)
            {
                SendMessage("PressAgain");
            }

            else
            {
                SendMessage("PressAgain");
            }
        }
    }

    /// <summary>
    /// Uses Attack_Simple[0]. In the tutorial, CutPunchesPerformed is sent once kickButtonPressed
    /// is above 1, otherwise PressAgain.
    /// </summary>
    public void AttackCross()
    {
        canAttack = false;
        playerCombatScript.CallAttack(PrefabsContainer.instance.gameConstants.Attack_Simple[0]);
        timeForNextAttack = attackRatio;
        if (PrefabsContainer.instance.gameConstants.mode == GameConstants.GameMode.TUTORIAL)
        {
            if (kickButtonPressed > 1)
            {
                SendMessage("CutPunchesPerformed");
            }
            else
            {
                SendMessage("PressAgain");
            }
        }
    }

    /// <summary>
    /// Uses Attack_Simple[2]. In the tutorial, JabPerformed is sent once cutPunchButtonPressed is
    /// above 1, otherwise PressAgain.
    /// </summary>
    public void AttackUpperCutLeft()
    {
        canAttack = false;
        playerCombatScript.CallAttack(PrefabsContainer.instance.gameConstants.Attack_Simple[2]);
        timeForNextAttack = attackRatio;
        if (PrefabsContainer.instance.gameConstants.mode == GameConstants.GameMode.TUTORIAL)
        {
            if (cutPunchButtonPressed > 1)
            {
                SendMessage("JabPerformed");
            }
            else
            {
                SendMessage("PressAgain");
            }
        }
    }

    /// <summary>
    /// Same as the left uppercut, but uses Attack_Simple[3].
    /// </summary>
    public void AttackUpperCutRight()
    {
        canAttack = false;
        playerCombatScript.CallAttack(PrefabsContainer.instance.gameConstants.Attack_Simple[3]);
        timeForNextAttack = attackRatio;
        if (PrefabsContainer.instance.gameConstants.mode == GameConstants.GameMode.TUTORIAL)
        {
            if (cutPunchButtonPressed > 1)
            {
                SendMessage("JabPerformed");
            }
            else
            {
                SendMessage("PressAgain");
            }
        }
    }

    /// <summary>
    /// Uses Attack_Simple[6]. The tutorial is told about it on every press.
    /// </summary>
    public void attackDoublePunch()
    {
        canAttack = false;
        playerCombatScript.CallAttack(PrefabsContainer.instance.gameConstants.Attack_Simple[6]);
        timeForNextAttack = attackRatio;
        if (PrefabsContainer.instance.gameConstants.mode == GameConstants.GameMode.TUTORIAL)
        {
            SendMessage("DoublePunchPerformed");
        }
    }

    /// <summary>
    /// Uses Attack_Simple[4].
    /// </summary>
    public void AttackSwipe()
    {
        canAttack = false;
        //hook attack
        playerCombatScript.CallAttack(PrefabsContainer.instance.gameConstants.Attack_Simple[4]);
        timeForNextAttack = attackRatio;
        if (PrefabsContainer.instance.gameConstants.mode == GameConstants.GameMode.TUTORIAL)
        {
            if (jabButtonPressed > 1)
            {
                SendMessage("PressAgain");
            }

            else
            {
                SendMessage("PressAgain");
            }
        }
    }

    /// <summary>
    /// Uses Attack_Simple[5]. In the tutorial, KicksPerformed is sent once kickButtonPressed is
    /// above 1.
    /// </summary>
    public void AttackSwipeRight()
    {
        canAttack = false;
        //hook attack
        playerCombatScript.CallAttack(PrefabsContainer.instance.gameConstants.Attack_Simple[5]);
        timeForNextAttack = attackRatio;
        if (PrefabsContainer.instance.gameConstants.mode == GameConstants.GameMode.TUTORIAL)
        {
            if (kickButtonPressed > 1)
            {
                SendMessage("KicksPerformed");
            }
            else
            {
                SendMessage("PressAgain");
            }
        }
    }

    /// <summary>
    /// Every entry with a matching comboNumber loses one count and is removed at zero. The i--
    /// makes the loop recheck the slot that the removal shifted down. Only the first matching value
    /// is removed from SelectedCombos, and then the whole list is saved.
    /// </summary>
    public void DecrementCombo(int comboNumber)
    {
        for (int i = 0; i < MyCombosData.Count; i++)
        {
            if (MyCombosData[i].comboNumber == comboNumber)
            {
                MyCombosData[i].counts--;
                if (MyCombosData[i].counts <= 0)
                {
                    MyCombosData.RemoveAt(i--); // remove empty combodata
                }
            }
        }
        SelectedCombos.Remove(comboNumber);
        SaveDataToJson();
    }
    /// <summary>
    /// Always writes 10 slots in order: the first MyCombosData.Count hold JSON and the rest hold
    /// empty strings, so the saved entries sit together at the front. Entries past the tenth are
    /// not stored.
    /// </summary>
    void SaveDataToJson()
    {
        string[] jsonString = new string[10];
        for (int i = 0; i < 10; i++)
        {
            if (i < MyCombosData.Count)
            {
                jsonString[i] = JsonUtility.ToJson(MyCombosData[i]);
                PrefabsContainer.instance.gameConstants.SelectCombo(i, jsonString[i]);
            }
            else
            {
                jsonString[i] = string.Empty;
                PrefabsContainer.instance.gameConstants.SelectCombo(i, jsonString[i]);
            }
        }
    }
    /// <summary>
    /// Counts the non-empty slots and then reads that many from the front. This matches the layout
    /// that SaveDataToJson writes, with filled slots first.
    /// </summary>
    void RetrieveDataFromJson()
    {
        string[] jsonString = new string[10];
        ComboData comboData = new ComboData(); // create a new object
        for (int i = 0; i < 10; i++)
        {
            jsonString[i] = PrefabsContainer.instance.gameConstants.GetCombo(i);
            if (jsonString[i] != string.Empty)
            {
                MyCombosData.Add(comboData);
            }
        }
        for (int i = 0; i < MyCombosData.Count; i++)
        {
            MyCombosData[i] = JsonUtility.FromJson<ComboData>(jsonString[i]);
        }
    }

    /// <summary>
    /// attack is the combo button index read by AttackCombo outside test mode. testCombo only
    /// matters when TestCombo is on.
    /// </summary>
    public void AttackComboOf(int attack)
    {
        comboNumber = testCombo;
        comboBtnPressed = attack;
        AttackCombo();
    }

    /// <summary>
    /// The tween runs from 0 to 1.1 over 15 seconds times the button number and calls SetFill_ plus
    /// that number on each update. Button 2 refills over 30 seconds, and since 0.99 is reached at
    /// 90% of the run, it becomes usable after about 27 seconds.
    /// </summary>
    public void StartFilling(int btnNumber = 1)
    {
        iTween.ValueTo(gameObject, iTween.Hash("from", 0f, "to", 1.1f, "time", 15f * btnNumber, "easetype", iTween.EaseType.linear, "onupdate", "SetFill_" + btnNumber));
    }
    /// <summary>
    /// Same as StartFilling at a third of the duration, so button 1 refills over 5 seconds.
    /// </summary>
    public void StartFillingFast(int btnNumber = 1)
    {
        iTween.ValueTo(gameObject, iTween.Hash("from", 0f, "to", 1.1f, "time", 5f * btnNumber, "easetype", iTween.EaseType.linear, "onupdate", "SetFill_" + btnNumber));
    }

    /// <summary>
    /// Clears nearDeath so the SetFill methods respond again, and sets every combo bar full, white
    /// and interactable.
    /// </summary>
    public void resetAllCombosOnRumble()
    {
        nearDeath = false;
        for (int i = 0; i < comboBtns.Length; i++)
        {
            comboFillbars[i].fillAmount = 1f;
            comboFillbars[i].color = Color.white;
            comboBtns[i].interactable = true;
        }
    }

    /// <summary>
    /// The bar shows 1 minus the tween value, so 0.3 shows 0.7 while greyed and disabled. From 0.99
    /// on, the bar turns white and the button is enabled. Nothing happens while nearDeath is set.
    /// </summary>
    public void SetFill_1(float value)
    {
        if (!nearDeath)
        {
            float fillAmount = 1f - value;
            comboFillbars[0].fillAmount = fillAmount;
            if (value >= .99f)
            {
                comboBtns[0].interactable = true;
                comboFillbars[0].color = Color.white;
            }
            else
            {
                comboBtns[0].interactable = false;
                comboFillbars[0].color = Color.grey;
            }
        }
    }

    /// <summary>
    /// Same as SetFill_1 for the second combo button.
    /// </summary>
    public void SetFill_2(float value)
    {
        if (!nearDeath)
        {
            float fillAmount = 1f - value;
            comboFillbars[1].fillAmount = fillAmount;
            if (value >= .99f)
            {
                comboBtns[1].interactable = true;
                comboFillbars[1].color = Color.white;
            }
            else
            {
                comboBtns[1].interactable = false;
                comboFillbars[1].color = Color.grey;
            }
        }
    }

    /// <summary>
    /// Same as SetFill_1 for the third combo button.
    /// </summary>
    public void SetFill_3(float value)
    {
        if (!nearDeath)
        {
            float fillAmount = 1f - value;
            comboFillbars[2].fillAmount = fillAmount;
            if (value >= .99f)
            {
                comboBtns[2].interactable = true;
                comboFillbars[2].color = Color.white;
            }
            else
            {
                comboBtns[2].interactable = false;
                comboFillbars[2].color = Color.grey;
            }
        }
    }

    bool doGreyCOMBOS;
    bool enemyLowLifeChecked;

    /// <summary>
    /// Chosen by AttackCombo and read by playComboAnimation, which can run frames later after a
    /// sprint.
    /// </summary>
    int attackType;

    [Header("For Testing Combos")]
    public int testCombo;
    /// <summary>
    /// With TestCombo on, AttackCombo uses comboNumber as given and reads the combo table, or the
    /// get-up table when isGetUpTest is set.
    /// </summary>
    public bool TestCombo;
    public bool isGetUpTest;

    bool nearDeath;

    [Header("Combo Fill bars")]
    public Button[] comboBtns;
    public Button comboChild;
    public int comboNumber;
    public int comboBtnPressed;

    public Image[] comboFillbars;
    public GameObject substituteButton;
    public GameObject letMeInImage;

    public void AttackCombo()
    {
        // The substitute state is the one exception to isAttackAllowed, so the opening combo from
        // resetSubstitutions can start.
        if (!isAttackAllowed() && playerCombat.currentState != playerCombat.myPlayerState.substitute)
        {
            Debug.Log("Returnin attack, IsAttackAllowed == " + isAttackAllowed() + "        Current State == " + playerCombat.currentState);
            return;
        }
        playerCombat.currentState = playerCombat.myPlayerState.attack;
        if (PrefabsContainer.instance.gameConstants.weaponEnabled)
        {
            ChairController._instance.DropChair();
        }
        // Coroutines on the enemy and player animation components are stopped before the combo
        // takes over.
        AiAnimation.Share.StopAllCoroutines();
        playeranimation.StopAllCoroutines();
        PrefabsContainer.instance.gameConstants.playerComboStamina = 0;
        PrefabsContainer.instance.gameConstants.ComboButtonClicked = true;
        playingCombo = true;

        if (!TestCombo)
        {
            // here the combo is activated 
            if (PrefabsContainer.instance.gameConstants.mode != GameConstants.GameMode.TUTORIAL)
            {
                // The pressed button index picks the combo from SelectedCombos. Button 1 reads
                // SelectedCombos[1] and starts SetFill_2 refilling over 30 seconds, while all
                // combo buttons stay grey until ActiveComboBtns runs 6 seconds later.
                var comboNum = comboBtnPressed;
                comboNumber = PrefabsContainer.instance.gameConstants.SelectedCombos[comboNum];
                StartFilling(comboNum + 1);
                doGreyCOMBOS = true;
                Invoke("ActiveComboBtns", 6f);
            }
            else
            {
                comboNumber = Random.Range(0, 15);
            }
            // Outside test mode the attack always comes from the get-up table, and in the tutorial
            // the combo number is random from 0 to 14.
            attackType = PrefabsContainer.instance.gameConstants.Attack_GetUp[comboNumber];
        }
        else
        {
            if (isGetUpTest)
            {
                attackType = PrefabsContainer.instance.gameConstants.Attack_GetUp[comboNumber];
            }
            else
            {
                attackType = PrefabsContainer.instance.gameConstants.Attack_Combo[comboNumber];
            }
        }


        // Beyond 2.1 units from the enemy, pickup items are deactivated and the player sprints in
        // before attacking.
        if (pm.distanceFromEnemy > 2.1f)
        {
            LevelManager.instance.Deactivate_PickupItems();
        }

        float comboWaitTime = 0.3f;
        if (pm.distanceFromEnemy > 2.1f)
        {
            //set distance to the one who is going to attack
            if (attackType < 20)
            {
                playerMovement._instance.distanceTillSprint = PrefabsContainer.instance.gameConstants.Attacking_Distance_Simple[attackType] + playerMovement._instance.sprintOffset;
            }
            else if (attackType < 30 && attackType > 19)
            {
                var temp = attackType;
                temp -= 20;
                playerMovement._instance.distanceTillSprint = PrefabsContainer.instance.gameConstants.Attacking_Distance_Combo[temp] + playerMovement._instance.sprintOffset;
            }
            else if (attackType > 29)
            {
                var temp = attackType;
                temp -= 30;
                playerMovement._instance.distanceTillSprint = PrefabsContainer.instance.gameConstants.Attacking_Distance_ComboGetup[temp] + playerMovement._instance.sprintOffset;
            }

            pm.sprint = true;
            Far = true;
            calledCombo = true;
            LevelManager.instance.player.transform.LookAt(LevelManager.instance.enemy.transform);
        }
        else
        {
            // When already within 2.1 units, the combo plays after a 0.3 second delay.
            Invoke("playComboAnimation", comboWaitTime);
        }
    }
    /// <summary>
    /// After 6 seconds the grey lock ends and all buttons reset. The pressed button's refill tween
    /// keeps calling its SetFill method, so that button goes back to grey and disabled on the next
    /// tween update.
    /// </summary>
    void ActiveComboBtns()
    {
        doGreyCOMBOS = false;
        resetAllCombosOnRumble();
    }

    /// <summary>
    /// Clears the substitution flag and ringEntry, plays the chosen attack, and resets combo
    /// stamina and button flags outside the tutorial. The tutorial is told with ComboPerformed.
    /// </summary>
    void playComboAnimation()
    {
        PrefabsContainer.instance.gameConstants.isSubsituted = false;
        playerAnimation.Share.animator.SetBool("ringEntry", false);
        if (PrefabsContainer.instance.gameConstants.mode != GameConstants.GameMode.TUTORIAL)
        {
            playerCombatScript.CallAttack(attackType);
            PrefabsContainer.instance.gameConstants.playerComboStamina = 0;
            isComboButtonActive = false;
            playingCombo = false;
        }

        if(PrefabsContainer.instance.gameConstants.mode == GameConstants.GameMode.TUTORIAL)
        {
            playerCombatScript.CallAttack(attackType);
            SendMessage("ComboPerformed");
        }
        PrefabsContainer.instance.gameConstants.substitueInProgress = false;
    }
    /// <summary>
    /// Clears the AI's subStarted flag when it is set.
    /// </summary>
    void ActiveSubstitute()
    {
        if (AiScript.instance.subStarted)
        {
            AiScript.instance.subStarted = false;
        }
    }

    /// <summary>
    /// These are the buttons arranged on screen and which are randomized. the functions next set of methods are the type of attacks, which are coded into the prefabcontainer
    /// </summary>
    public void PunchesButton()
    {
        if (!isAttackAllowed())
        {
            return;
        }
        // While the tutorial runs, punch presses 1–2 give a jab or cross, 3–4 an uppercut and 5–6
        // a hook. Later presses do nothing until the tutorial ends, and after that the choice is
        // random among the three.
        if (PrefabsContainer.instance.gameConstants.mode == GameConstants.GameMode.TUTORIAL)
        {
            punchesButtonPressed++;
            if (PrefabsContainer.instance.gameConstants.canAttackWithWeapon && !PrefabsContainer.instance.gameConstants.enemyInSubstitute)
            {
                // Whenever a weapon can be used and the enemy is not in substitution, every button
                // swings the weapon after 0.7 seconds instead of punching.
                AttackChair_Sec(.7f);
            }
            else
            {
                if (!TutorialMenuManager.instance.tutorialEnded)
                {
                    switch (punchesButtonPressed)
                    {
                        case 1:
                        case 2:
                            Button_Jab_Cross();
                            break;
                        case 3:
                        case 4:
                            ButtonUpperCut_Left_Right();
                            break;
                        case 5:
                        case 6:
                            ButtonHook_Left_Right();
                            break;
                    }
                }
                else
                {
                    var attack = Random.Range(0, 3);
                    switch (attack)
                    {
                        case 0:
                            Button_Jab_Cross();
                            break;
                        case 1:
                            ButtonUpperCut_Left_Right();
                            break;
                        case 2:
                            ButtonHook_Left_Right();
                            break;
                    }

                }
            }
        }
        else
        {
            if (PrefabsContainer.instance.gameConstants.canAttackWithWeapon && !PrefabsContainer.instance.gameConstants.enemyInSubstitute)
            {
                AttackChair_Sec(.7f);
            }
            else
            {
                // Outside the tutorial, the four outcomes of Random.Range(0, 4) are equally
                // likely.
                int attack = Random.Range(0, 4);
                switch (attack)
                {
                    case 0:
                        Button_Jab_Cross();
                        break;
                    case 1:
                        ButtonUpperCut_Left_Right();
                        break;
                    case 2:
                        AttackCross();
                        break;
                    case 3:
                        AttackSwipeRight();
                        break;
                }
            }
        }
    }

    /// <summary>
    /// Outside the tutorial, only a roll of 0 out of 0–3 gives a jab, so a jab comes one time in
    /// four and a swipe three times in four. In the tutorial, the first press jabs and later ones
    /// swipe until the tutorial ends.
    /// </summary>
    public void Button_Jab_Cross()
    {
        if (!isAttackAllowed())
        {
            return;
        }
        if (PrefabsContainer.instance.gameConstants.mode == GameConstants.GameMode.TUTORIAL)
        {
            jabButtonPressed++;
            if (PrefabsContainer.instance.gameConstants.canAttackWithWeapon && !PrefabsContainer.instance.gameConstants.enemyInSubstitute)
            {
                AttackChair_Sec(.7f);
            }
            else
            {
                if (!TutorialMenuManager.instance.tutorialEnded)
                {
                    if (jabButtonPressed < 2)
                    {
                        AttackJab();
                    }
                    else
                    {
                        AttackSwipe();
                    }
                }
                else
                {
                    int attack = Random.Range(0, 2);
                    if (attack < 1)
                    {
                        AttackJab();
                    }
                    else
                    {
                        AttackSwipe();
                    }

                }
            }
        }
        else
        {
            if (PrefabsContainer.instance.gameConstants.canAttackWithWeapon && !PrefabsContainer.instance.gameConstants.enemyInSubstitute)
            {
                AttackChair_Sec(.7f);
            }
            else
            {
                int attack = Random.Range(0, 4);
                if (attack < 1)
                {
                    AttackJab();
                }

                else
                {
                    AttackSwipe();
                }
            }
        }
    }

    /// <summary>
    /// The first tutorial press gives a left uppercut and later ones a right. Otherwise left and
    /// right each come half the time.
    /// </summary>
    public void ButtonUpperCut_Left_Right()
    {
        if (!isAttackAllowed())
        {
            return;
        }
        if (PrefabsContainer.instance.gameConstants.mode == GameConstants.GameMode.TUTORIAL)
        {
            cutPunchButtonPressed++;
            if (PrefabsContainer.instance.gameConstants.canAttackWithWeapon && !PrefabsContainer.instance.gameConstants.enemyInSubstitute)
            {
                AttackChair_Sec(.7f);
            }
            else
            {
                if (!TutorialMenuManager.instance.tutorialEnded)
                {
                    if (cutPunchButtonPressed < 2)
                    {
                        AttackUpperCutLeft();
                    }
                    else
                    {
                        AttackUpperCutRight();
                    }
                }
                else
                {
                    int attack = Random.Range(0, 2);
                    if (attack < 1)
                    {
                        AttackUpperCutLeft();
                    }

                    else
                    {
                        AttackUpperCutRight();
                    }

                }
            }
        }
        else
        {
            if (PrefabsContainer.instance.gameConstants.canAttackWithWeapon && !PrefabsContainer.instance.gameConstants.enemyInSubstitute)
            {
                AttackChair_Sec(.7f);
            }
            else
            {
                int attack = Random.Range(0, 2);
                if (attack < 1)
                {
                    AttackUpperCutLeft();
                }

                else
                {
                    AttackUpperCutRight();
                }
            }
        }
    }

    /// <summary>
    /// The first tutorial press gives a cross and later ones a right swipe. Otherwise each comes
    /// half the time.
    /// </summary>
    public void ButtonHook_Left_Right()
    {
        if (!isAttackAllowed())
        {
            return;
        }
        if (PrefabsContainer.instance.gameConstants.mode == GameConstants.GameMode.TUTORIAL)
        {
            kickButtonPressed++;
            if (PrefabsContainer.instance.gameConstants.canAttackWithWeapon && !PrefabsContainer.instance.gameConstants.enemyInSubstitute)
            {
                AttackChair_Sec(.7f);
            }
            else
            {
                if (!TutorialMenuManager.instance.tutorialEnded)
                {
                    if (kickButtonPressed < 2)
                    {
                        AttackCross();
                    }
                    else
                    {
                        AttackSwipeRight();
                    }
                }
                else
                {
                    int attack = Random.Range(0, 2);
                    if (attack < 1)
                    {
                        AttackCross();
                    }

                    else
                    {
                        AttackSwipeRight();
                    }

                }
            }
        }
        else
        {
            if (PrefabsContainer.instance.gameConstants.canAttackWithWeapon && !PrefabsContainer.instance.gameConstants.enemyInSubstitute)
            {
                AttackChair_Sec(.7f);
            }
            else
            {
                int attack = Random.Range(0, 2);
                if (attack < 1)
                {
                    AttackCross();
                }
                else
                {
                    AttackSwipeRight();
                }
            }
        }
    }

    /// <summary>
    /// The double punch has no tutorial sequence, but still gives way to a weapon swing when one is
    /// available.
    /// </summary>
    public void Button_DoublePunch()
    {
        if (!isAttackAllowed())
        {
            return;
        }
        if (PrefabsContainer.instance.gameConstants.canAttackWithWeapon && !PrefabsContainer.instance.gameConstants.enemyInSubstitute)
        {
            AttackChair_Sec(.7f);
        }
        else
        {
            attackDoublePunch();
        }
    }

    public void AttackCovered()
    {
    }

    /// <summary>
    /// Reads the attack bool on the first Animator found on the player animation object or its
    /// children.
    /// </summary>
    public bool isPlayingPunchAnimation()
    {
        Animator playerAnim = playeranimation.GetComponentInChildren<Animator>();
        return playerAnim.GetBool("attack");
    }

    /// <summary>
    /// Reads the impact bool on the enemy object's own Animator.
    /// </summary>
    public bool isPlayingImpactAnimation()
    {
        Animator enemyAnim = enemy.GetComponent<Animator>();
        return enemyAnim.GetBool("impact");
    }

    /// <summary>
    /// Opens a new pause menu from its prefab and hides the joystick.
    /// </summary>
    public void pauseButtonClicked()
    {
        Instantiate(PrefabsContainer.instance.PauseMenu);
        HUDMenu.Share.HideJoystick();
    }
}
