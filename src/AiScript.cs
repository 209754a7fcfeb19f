/*
 * Drives a computer-controlled fighter. Each frame it turns toward the opponent, regenerates
 * stamina, decides between unarmed and weapon attacks, and checks whether a substitute fighter
 * should take over. Most match state lives in the shared PrefabsContainer.instance.gameConstants
 * object and in the static state enums, which player-side scripts also read and write, so an
 * attack starts only when both fighters are idle. An unarmed attack runs Attack, then SetPosition,
 * then AttackNow, then initiatePlayerReaction, with Invoke delays between the steps; a weapon
 * attack enters through CallAttack instead. Damage taken arrives through LoseLife and ends in
 * Dead, which either finishes the match through LevelManager or, in rumble games, hands over to
 * Substitute.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using System.Linq;
using UnityEngine;
using Random = UnityEngine.Random;

public class AiScript : MonoBehaviour
{
    /// <summary>
    /// Opponent to face and to measure distance against; it must be assigned before the first
    /// Update, since the distance is read before the later null check.
    /// </summary>
    public GameObject player;

    public float life = 100;
    /// <summary>
    /// Scales outgoing damage as a percentage in AttackNow and is kept in 0 to 100 by
    /// RegenerateStamina; Start copies its starting value to enemyStamina.
    /// </summary>
    public float stamina = 100;
    public float movSpeed = 1.5f;
    public float rotSpeed = 5;

    [Header("Substitution")]
    public bool canSubstitute;
    public bool subStarted;

    /// <summary>
    /// Once set, the low-life substitution check in Update is not repeated.
    /// </summary>
    public bool subChecked;
    public bool isSubAllowed = true;
    /// <summary>
    /// maxSubs is filled from TotalPlayers in OnEnable; totalSubs is compared against TotalPlayers
    /// before Update schedules a substitution.
    /// </summary>
    public int totalSubs = 0, maxSubs;
    public int rndm;

    [Header("Weapon Attack")] [Space(7)]
    public GameObject[] Weapons;
    public GameObject pickedWeapon;
    /// <summary>
    /// Min and max seconds, drawn as a float, for the weapon cooldown after a weapon attack is
    /// chosen, for example anywhere from 4 to 20.
    /// </summary>
    public Vector2 weaponAttackRatio = new Vector2(4, 20);

    /// <summary>
    /// Counted down in DecideForWeapon; Substitute resets it to a whole number from 18 to 24,
    /// because the int Random.Range excludes 25.
    /// </summary>
    public float timeForNextWeapon;
    public bool canAttackWithWeapon;
    /// <summary>
    /// Set by DecideForWeapon, then consumed and cleared by GoForWeapon.
    /// </summary>
    public bool shouldHitWithWeapon;

    public bool canAutoRotate = true;

    /// <summary>
    /// Gap the enemy should keep from the player after SetPosition moves it; Attack overwrites it
    /// for each attack from Attacking_Distance_ComboGetup.
    /// </summary>
    public float maxDistanceForAttack = 0.9f;
    /// <summary>
    /// Static, so it is shared by all instances. It starts at NONE, the default enum value, which
    /// keeps Update in the warm-up branch until DisableEntry sets IDLE.
    /// </summary>
    public static enemyState enemyCurrentState;
    /// <summary>
    /// Static action state; MakeDecisions, Attack, DecideForWeapon, GoForWeapon and the non-rumble
    /// path of Substitute act only while it is idle.
    /// </summary>
    public static EnemyState currentState;
    public enum enemyState
    {
        NONE,
        IDLE,
        DEATH,
    }

    public enum EnemyState
    {
        idle,
        attack,
        impact,
        substitute,
        weapon,
        death,
    }
    
    public string state;
    /// <summary>
    /// Stamina regained per second; see RegenerateStamina.
    /// </summary>
    public int staminaRecuperationFactor;
    /// <summary>
    /// LoseStamina clears this for three seconds when stamina goes below zero.
    /// </summary>
    bool canRegenerateStamina = true;

    AiAnimation iaAnimationScript;

    public bool comboCheck;
    public bool canAttack = true;

    /// <summary>
    /// Seconds until MakeDecisions allows another attack; Start sets it to 6 and AttackNow adds a
    /// quickness-based delay after each hit.
    /// </summary>
    public float timeForNextAttack;

    /// <summary>
    /// When true, MakeDecisions attacks at 1.2 to 2 units regardless of the cooldown, and Attack
    /// draws only from the last ten codes.
    /// </summary>
    public bool attackWhenSubstitute;
    int hitType = 0;
    public bool isDead;
    bool isVictory;
    float damageCaused;
    public float distOponente;
    /// <summary>
    /// Attack codes drawn by Attack and filled in OnEnable.
    /// </summary>
    List<int> attacks = new List<int>();
    /// <summary>
    /// Adds codes 1 to 6 and 30 to 45, so a first enable gives 22 entries at indices 0 to 21,
    /// matching the code ranges tested in Attack.
    /// </summary>
    void OnEnable()
    {
        for (int i = 1; i <= 6; i++)
        {
            attacks.Add(i);
        }
        for (int i = 30; i <= 45; i++)
        {
            attacks.Add(i);
        }

        maxSubs = PrefabsContainer.instance.gameConstants.TotalPlayers;
    }

    public bool isTimeEndInRumble;

    /// <summary>
    /// Ends the enemy at time-out: it zeroes life, drops the body to ground height, hands both
    /// animators to LevelManager and sends Dead. There isTimeEndInRumble makes Dead finish the
    /// match instead of substituting.
    /// </summary>
    public void callBack90SecondTimer()
    {
        isTimeEndInRumble = true;
        PrefabsContainer.instance.gameConstants.enemyLife = 0;
        isDead = true;
        transform.position = new Vector3(transform.position.x, 0.05f,
            transform.position.z);
        LevelManager.instance.enemyAnim = AiAnimation.Share.animator;
        LevelManager.instance.playerAnim = playerAnimation.Share.animator;
        gameObject.SendMessage("Dead");
    }

    Vector3 startPosition;
    void Start()
    {
        startPosition = transform.position;
        // Only the first instance to start becomes instance.
        if (instance == null)
        {
            instance = this;
        }
        
        // Resets the shared substitution flags and life pools before the fight; priEnemyLife and
        // subEnemyLife both start from enemyLife, which is 100.
        PrefabsContainer.instance.gameConstants.enemyInSubstitute = PrefabsContainer.instance.gameConstants.isEnemyGoingOut = false;
        // A start value of 1 picks the life pool in LoseLife: with TotalPlayers 2, 1 % 2 = 1
        // selects priEnemyLife; with TotalPlayers 1, 1 % 1 = 0 selects subEnemyLife.
        PrefabsContainer.instance.gameConstants.enemyTotalSubstitute = 1;

        if (!player)
            print("WARNING: You must set one enemy (the player character) for this script in the Inspector View!");
        iaAnimationScript = transform.GetComponent<AiAnimation>();
        PrefabsContainer.instance.gameConstants.enemyStamina = stamina;
        PrefabsContainer.instance.gameConstants.enemyLife = 100;
        PrefabsContainer.instance.gameConstants.priEnemyLife = PrefabsContainer.instance.gameConstants.enemyLife;
        PrefabsContainer.instance.gameConstants.subEnemyLife = PrefabsContainer.instance.gameConstants.enemyLife;
        // Delays the first attack by six seconds, counted down only while MakeDecisions runs, that
        // is, while both fighters are idle.
        timeForNextAttack = 6f;
    }


    public void GameStarted()
    {
        // After two seconds DisableEntry moves the static state from NONE to IDLE, so Update
        // leaves the warm-up branch.
        Invoke("DisableEntry", 2f);
    }

    void DisableEntry()
    {
        enemyCurrentState = enemyState.IDLE;
        AiAnimation.Share.stopEntry();
    }

    void Awake()
    {
        // MakeDecisions sets canAttack from its timer on every call, so this mostly matters before
        // the first decision.
        disableAttack();
    }

    public void disableAttack()
    {
        canAttack = false;
    }

    // Invoked by name: 1 s after the enemy is hit, and 4 s after the fight starts.
    public void enableHit()
    {
        canAttack = true;
    }

    public void Update()
    {
        state = currentState.ToString();

        // Measured every frame before any state check; MakeDecisions uses it to choose between
        // moving forward and attacking.
        distOponente = Vector3.Distance(transform.position, player.transform.position);

        // Warm-up takes precedence over death. A dead enemy disables this component, so Update
        // stops after the current frame; the substitution and weapon checks below still run in
        // that frame, guarded by isDead.
        if (enemyCurrentState == enemyState.NONE)
        {
            iaAnimationScript.playWarmUpAnimation();
        }
        else if (isDead)
        {
            iaAnimationScript.playDeathAnimation();
            enabled = false;
        }
        else
        {
            // After Victory, the frame returns here and skips rotation, decisions and the
            // substitution and weapon checks.
            if (isVictory)
            {
                return;
            }

            RegenerateStamina();

            if (player)
            {
                // Turning is skipped during substitution and while attacking or being hit. The
                // target keeps the enemy's own height, so the enemy turns only around the vertical
                // axis.
                if (!PrefabsContainer.instance.gameConstants.enemyInSubstitute && canAutoRotate && currentState != EnemyState.attack && currentState != EnemyState.impact)
                {
                    Vector3 newPlayerPosition = new Vector3(player.transform.position.x, transform.position.y,
                        player.transform.position.z);

                    // Slerp by rotSpeed * deltaTime eases toward the player instead of snapping;
                    // with rotSpeed 5 at 60 fps, each frame covers about 8% of the remaining
                    // angle.
                    transform.rotation = Quaternion.Slerp(transform.rotation,
                        Quaternion.LookRotation(newPlayerPosition - transform.position), rotSpeed * Time.deltaTime);
                }
            }

            // Decisions run only while both fighters are idle, so the attack timer pauses during
            // exchanges.
            if (currentState == EnemyState.idle && playerCombat.currentState == playerCombat.myPlayerState.idle)
            {
                MakeDecisions();
            }

            switch (currentState)
            {
                case EnemyState.idle:
                    iaAnimationScript.resetAnimation();
                    break;
                default:
                    break;
            }
        }

        // Substitution is considered once, when life drops below 50 in a match with TotalPlayers
        // above 1 and LevelManager holds a substitute list.
        if (PrefabsContainer.instance.gameConstants.TotalPlayers > 1 && LevelManager.instance.Enemy_Substitutes != null && PrefabsContainer.instance.gameConstants.enemyLife < 50 &&
            !subChecked)
        {
            PrefabsContainer.instance.gameConstants.MapLevelNo = 1;
            if (PrefabsContainer.instance.gameConstants.MapLevelNo == 1)
            {
                isSubAllowed = true;
                subChecked = true;
            }
            else if (PrefabsContainer.instance.gameConstants.MapLevelNo > 1 && PrefabsContainer.instance.gameConstants.MapLevelNo < 4)
            {
                rndm = Random.Range(0, 100);
                if (rndm > 60)
                {
                    isSubAllowed = true;
                    subChecked = true;
                }
                else
                {
                    isSubAllowed = false;
                    subChecked = true;
                }
            }

            // canSubstitute is raised only if no substitution is in progress; clearing
            // isSubAllowed stops this block from raising it again.
            if (!PrefabsContainer.instance.gameConstants.enemyInSubstitute && currentState != EnemyState.substitute && isSubAllowed)
            {
                this.canSubstitute = true;
                isSubAllowed = false;
            }
        }

        
        // While canSubstitute holds and both fighters are alive, Substitute is scheduled 0.3 s
        // later. Rumble games are excluded here, so this path always reaches the non-rumble
        // branch; rumble games reach Substitute through Dead.
        if (canSubstitute && !PrefabsContainer.instance.gameConstants.isPlayingRumbleGame && totalSubs < PrefabsContainer.instance.gameConstants.TotalPlayers &&
              isDead == false && playerStatus.instance.isDead == false && !PrefabsContainer.instance.gameConstants.isPlayingRumbleGame)
        {
            Invoke("Substitute", .3f);
        }
        

        // Weapon decisions run only when PickupItemsContainer allows at least one pickup type.
        if ((PickupItemsContainer.instance.isChairAllowed || PickupItemsContainer.instance.isLadderAllowed ||
             PickupItemsContainer.instance.isTableAllowed))
        {
            DecideForWeapon();
        }

        // Once DecideForWeapon sets the flag, GoForWeapon is retried each frame until both
        // fighters are idle.
        if (shouldHitWithWeapon && !isDead && !playerStatus.instance.isDead)
        {
            GoForWeapon();
        }
        
    }

    /// <summary>
    /// In rumble games each call counts a knockout. The third knockout at episode level 3, the
    /// third at level 2 unless time ran out, or the fall of the last fighter kills the enemy and
    /// runs ManageOnDeath; otherwise the next fighter is chosen and fallNow plays 4 s later.
    /// Outside rumble games the swap starts only when both fighters are idle and no weapon attack
    /// is pending, and it hides the player's controls.
    /// </summary>
    void Substitute()
    {
        bool doSubstitute = true;
        if (PrefabsContainer.instance.gameConstants.isPlayingRumbleGame)
        {
            PrefabsContainer.instance.gameConstants.TotalKilledInRumble++;
            if (PrefabsContainer.instance.gameConstants.inRumbleEpisodeLevel == 3 && PrefabsContainer.instance.gameConstants.TotalKilledInRumble == 3)
            {
                PrefabsContainer.instance.gameConstants.TotalKilledInRumble = 0;
                doSubstitute = false;
                isDead = true;

                AiSubstituteManager._instance.substitute = false;

                LevelManager.instance.ManageOnDeath();
                return;
            }
            if (PrefabsContainer.instance.gameConstants.inRumbleEpisodeLevel == 2 && PrefabsContainer.instance.gameConstants.TotalKilledInRumble == 3 && !isTimeEndInRumble)
            {
                PrefabsContainer.instance.gameConstants.TotalKilledInRumble = 0;
                doSubstitute = false;
                isDead = true;

                AiSubstituteManager._instance.substitute = false;

                LevelManager.instance.ManageOnDeath();
                return;
            }
            // Example with TotalPlayers 4: a count of 3 means the last fighter has fallen and the
            // enemy dies, while a count of 2 becomes 3 and a substitute comes in.
            if (PrefabsContainer.instance.gameConstants.rumbleEnemyFighterCount < PrefabsContainer.instance.gameConstants.TotalPlayers)
            {
                if (PrefabsContainer.instance.gameConstants.rumbleEnemyFighterCount == (PrefabsContainer.instance.gameConstants.TotalPlayers - 1))
                {
                    doSubstitute = false;
                    isDead = true;

                    AiSubstituteManager._instance.substitute = false;
                    LevelManager.instance.ManageOnDeath();
                    return;
                }
                PrefabsContainer.instance.gameConstants.rumbleEnemyFighterCount++;

                if (isDead == false)
                {
                    // The next fighter follows the current one and wraps to 1 past the end.
                    PrefabsContainer.instance.gameConstants.Enemy_SelectedSubstitute = PrefabsContainer.instance.gameConstants.Enemy_CurrentActive + 1;
                    if (PrefabsContainer.instance.gameConstants.Enemy_CurrentActive > PrefabsContainer.instance.gameConstants.TotalPlayers)
                    {
                        PrefabsContainer.instance.gameConstants.Enemy_SelectedSubstitute = 1;
                    }

                    AiSubstituteManager._instance.substitute = true;
                    canSubstitute = false;
                    currentState = EnemyState.substitute;
                    timeForNextWeapon = Random.Range(18, 25);
                    iaAnimationScript.enabled = true;
                    iaAnimationScript.resetAnimation();
                    Invoke("fallNow",4f);
                    return;
                }
            }
        }
        if (!isDead && !isVictory && !playerStatus.instance.isDead && !playerMovement._instance.sprint && currentState == EnemyState.idle && !PrefabsContainer.instance.gameConstants.attackingWithWeapon &&
            !PrefabsContainer.instance.gameConstants.enemyCanAttackWithWeapon && !PrefabsContainer.instance.gameConstants.enemyAttackingWithWeapon)
        {
            // Example with TotalPlayers 3: active fighter 2 selects 3, while active fighter 3
            // exceeds 2 and wraps to 1.
            PrefabsContainer.instance.gameConstants.Enemy_SelectedSubstitute = PrefabsContainer.instance.gameConstants.Enemy_CurrentActive + 1;
            if (PrefabsContainer.instance.gameConstants.Enemy_CurrentActive > (PrefabsContainer.instance.gameConstants.TotalPlayers - 1))
            {
                PrefabsContainer.instance.gameConstants.Enemy_SelectedSubstitute = 1;
            }

            AiSubstituteManager._instance.substitute = true;
            canSubstitute = false;
            currentState = EnemyState.substitute;
            HUDMenu.Share.HideJoystick ();
            ActionSwipeListener.instance.ActionButtons.SetActive(false);
            timeForNextWeapon = Random.Range(18, 25);
        }
    }

    /// <summary>
    /// Plays the fall of killed + 1 rumble dummies. With TotalKilledInRumble 1, only dummy 0 falls;
    /// with 3 and TotalPlayers 4, killed is 2 and dummies 0 to 2 fall; a count above TotalPlayers -
    /// 1 leaves killed at 0. Two seconds later activatePlayer resets the player's animation.
    /// </summary>
    void fallNow()
    {
        if (PrefabsContainer.instance.gameConstants.isPlayingRumbleGame)
        {
            iaAnimationScript.enabled = true;
            iaAnimationScript.resetAnimation();

            int killed = 0;
            if ((PrefabsContainer.instance.gameConstants.TotalKilledInRumble - 1) <= 0)
            {
                killed = 0;
            }
            else if (PrefabsContainer.instance.gameConstants.TotalKilledInRumble <= (PrefabsContainer.instance.gameConstants.TotalPlayers - 1))
            {
                killed = PrefabsContainer.instance.gameConstants.TotalKilledInRumble - 1;
            }
            for (int i = 0; i <= killed; i++)
            {
                // Each pass finds the rumble references object by name again; the dummies array
                // must hold at least killed + 1 entries.
                GameObject.Find("ForRumbleReferences").GetComponent<RumbleGamePlayReferences>().rumbleGamePlayObjectSript.GetComponent<RampRumbleManager>().rumbleEnemiesDummies[i].GetComponent<Animator>().SetTrigger("DummyFall");
            }
            Invoke("activatePlayer", 2f);
        }
    }

    void activatePlayer()
    {
        LevelManager.instance.currentPlayer.GetComponent<playerAnimation>().resetAnimationAfterRumble();

    }

    /// <summary>
    /// Counts the weapon cooldown down while idle outside the tutorial, then rolls once each time
    /// it runs out. A roll of 5 or 6 out of 1 to 10, a 20% chance, sets shouldHitWithWeapon with a
    /// 4 to 20 s cooldown; any other roll waits 1 to 4 whole seconds before the next roll.
    /// </summary>
    void DecideForWeapon()
    {
        if (currentState != EnemyState.idle || PrefabsContainer.instance.gameConstants.mode == GameConstants.GameMode.TUTORIAL)
            return;

        // cooldown time to attack again
        if (timeForNextWeapon > 0)
        {
            timeForNextWeapon -= Time.deltaTime;
            canAttackWithWeapon = false;
        }

        // Neither branch runs when the timer is exactly 0, so clamping here leaves
        // canAttackWithWeapon true on later frames.
        if (timeForNextWeapon < 0)
        {
            timeForNextWeapon = 0;
            canAttackWithWeapon = true;
        }

        if (canAttackWithWeapon && !shouldHitWithWeapon)
        {
            int value = Random.Range(1, 11);

            if (value > 4 && value < 7)
            {
                shouldHitWithWeapon = true;
                timeForNextWeapon = Random.Range(weaponAttackRatio.x, weaponAttackRatio.y);
            }
            else
            {
                shouldHitWithWeapon = false;
                timeForNextWeapon = Random.Range(1, 5);
            }
        }
    }

    /// <summary>
    /// Starts a weapon approach. Setting the shared enemyCanAttackWithWeapon flag blocks re-entry
    /// and the non-rumble Substitute; a random scene object tagged PickUp becomes AiMovement's
    /// target; the request flag is cleared and the cooldown grows by another 4 to 20 s.
    /// </summary>
    void GoForWeapon()
    {
        if (currentState != EnemyState.idle || playerCombat.currentState != playerCombat.myPlayerState.idle || PrefabsContainer.instance.gameConstants.enemyCanAttackWithWeapon || PrefabsContainer.instance.gameConstants.weaponEnabled)
            return;

        currentState = EnemyState.weapon;

        PrefabsContainer.instance.gameConstants.enemyCanAttackWithWeapon = true;

        // Re-read on each call, so the pick reflects whichever pickups exist at that moment.
        Weapons = GameObject.FindGameObjectsWithTag("PickUp");

        int value = Random.Range(0, Weapons.Length);


        pickedWeapon = Weapons[value];

        AiMovement._instance.weaponTarget = pickedWeapon.transform;
        AiMovement._instance.shouldMoveTowardsWeapon = true;

        shouldHitWithWeapon = false;

        timeForNextWeapon += Random.Range(weaponAttackRatio.x, weaponAttackRatio.y);
    }

    /// <summary>
    /// Marks the weapon as enabled, records from its name whether it counts as a table, asks
    /// AiWeaponController to take it up, and has CallAttack strike 1.2 s later.
    /// </summary>
    public void AttackWithWeapon()
    {
        PrefabsContainer.instance.gameConstants.enemyWeaponEnabled = true;

        if (pickedWeapon.name.Contains("Ta")) //second table should be handled as table
        {
            PrefabsContainer.instance.gameConstants.enemyIsWeaponTable = true;
        }
        else
        {
            PrefabsContainer.instance.gameConstants.enemyIsWeaponTable = false;
        }

        AiWeaponController._instance.AttackChairButtonCalled(pickedWeapon);

        Invoke("CallAttack", 1.2f);
    }

    /// <summary>
    /// Chooses the chair or table hit code, forces the player into impact and the enemy into
    /// attack, then calls AttackNow directly, where those codes skip SetPosition.
    /// </summary>
    void CallAttack()
    {
        PrefabsContainer.instance.gameConstants.enemyCalledTheAttack = true;

        if (PrefabsContainer.instance.gameConstants.enemyIsWeaponTable)
        {
            hitType = PrefabsContainer.instance.gameConstants.Table_Attack;
        }
        else
        {
            hitType = PrefabsContainer.instance.gameConstants.Chair_Attack;
        }

        PrefabsContainer.instance.gameConstants.enemyAttackingWithWeapon = true;
        playerCombat.currentState = playerCombat.myPlayerState.impact;
        currentState = EnemyState.attack;

        AttackNow();
    }

    /// <summary>
    /// The attack timer counts down here. Once it is spent, the enemy walks forward beyond 2.1
    /// units and attacks between 1.2 and 2.1, while exactly 2.1 or 1.2 triggers neither. Example:
    /// at 1.5 units Attack runs, and at 2.5 AiMovement switches to forward priority. In the
    /// tutorial nothing is chosen after the timer is spent.
    /// </summary>
    public void MakeDecisions()
    {

        if (timeForNextAttack > 0)
        {
            timeForNextAttack -= Time.deltaTime;
            canAttack = false;
        }

        if (timeForNextAttack <= 0)
        {
            timeForNextAttack = 0;
            canAttack = true;
        }

        comboCheck = PrefabsContainer.instance.gameConstants.ComboCheck;

        // A pending substitute attack fires at 1.2 to 2 units without waiting for the timer; if
        // canAttack also holds, the second Attack below returns early because currentState is
        // already attack.
        if (attackWhenSubstitute && distOponente < 2f && distOponente > 1.2f)
        {
            Attack();
        }

        if (canAttack)
        {
            if (PrefabsContainer.instance.gameConstants.mode == GameConstants.GameMode.TUTORIAL)
                return;

            if (distOponente > 2.1f)
            {
                AiMovement.currentPriority = AiMovement.Priority.forward;
                AiMovement._instance.ChangePriority();
            }
            if (distOponente < 2.1f && distOponente > 1.2f)
            {
                Attack();
            }
        }
    }

    /// <summary>
    /// Puts AiWeaponController into combo mode and has it leave that mode by name 3 s later.
    /// </summary>
    void AttackingCombo()
    {
        AiWeaponController._instance.inComboAttack = true;
        AiWeaponController._instance.InComboAttack();
        AiWeaponController._instance.Invoke("Not_inComboAttack", 3f);
    }

    public void Attack()
    {

        // By operator precedence, this returns when the enemy is not idle, or when the player is
        // not idle and no weapon is enabled.
        if (currentState != EnemyState.idle || playerCombat.currentState != playerCombat.myPlayerState.idle &&
            !PrefabsContainer.instance.gameConstants.weaponEnabled) return;
        
        // Both static states are set at once, so neither side starts another action during the 0.4
        // s wind-up.
        playerCombat.currentState = playerCombat.myPlayerState.impact;
        currentState = EnemyState.attack;

        // With player life under 25, drawLimit = 7 picks index 0 to 6, that is codes 1 to 6 or 30.
        int drawLimit = attacks.Count; 
        if (PrefabsContainer.instance.gameConstants.playerLife < 25)
        {
            drawLimit = 7;
        }
        int value = Random.Range(0, drawLimit);
        // A substitute's first attack draws indices 12 to 21 of the 22 entries, that is codes 36
        // to 45, so it is always a get-up attack.
        if (attackWhenSubstitute)
        {
            value = Random.Range(attacks.Count-10, attacks.Count);
            attackWhenSubstitute = false;
        }

        // The index is turned into an attack code. Codes 1 to 6 fall in the simple branch and 30
        // to 45 in the get-up branch; no code in this list falls between 20 and 29.
        value = attacks[value];
        
        // Each branch replaces the code with a second draw used as an index: code 4 picks one of 7
        // simple attacks and code 33 one of 9 get-up attacks, and Attacking_Distance_ComboGetup at
        // the same index sets the gap for SetPosition.
        if (value < 19)
            
        {
            value = Random.Range(0, 7);
            hitType = PrefabsContainer.instance.gameConstants.Attack_Simple[value];
            maxDistanceForAttack = PrefabsContainer.instance.gameConstants.Attacking_Distance_ComboGetup[value];
            SetPosition();

        }
        else if (value > 19 && value < 30)
        {
            value = Random.Range(0, 4);
            hitType = PrefabsContainer.instance.gameConstants.Attack_Combo[value];
            maxDistanceForAttack = PrefabsContainer.instance.gameConstants.Attacking_Distance_ComboGetup[value];
            AttackingCombo();
            SetPosition();

        }
        else if (value > 29 && value < 46)
        {
            value = Random.Range(0, 9);
            hitType = PrefabsContainer.instance.gameConstants.Attack_GetUp[value];
            maxDistanceForAttack = PrefabsContainer.instance.gameConstants.Attacking_Distance_ComboGetup[value];
            AttackingCombo();
            SetPosition();
        }

        // Pending coroutines on both animation scripts are stopped before AttackNow lands the hit
        // 0.4 s later.
        AiAnimation.Share.StopAllCoroutines();
        playerAnimation.Share.StopAllCoroutines();
       
        Invoke("AttackNow", 0.4f);


    }

    Vector3 vect;
    /// <summary>
    /// Moves the enemy along the line toward LevelManager's player by distanceFromEnemy minus
    /// maxDistanceForAttack: 2.0 and 0.9 step it 1.1 units closer, and a negative difference steps
    /// it back.
    /// </summary>
    public void SetPosition()        // set distance
    {
        vect = LevelManager.instance.player.transform.position - transform.position;
        vect = vect.normalized;
        vect = vect * (playerMovement._instance.distanceFromEnemy - maxDistanceForAttack);
        transform.position += vect;

    }

    void AttackNow()
    {
        if (currentState == EnemyState.weapon)
        {
            currentState = EnemyState.attack;
        }

        if (!(hitType == PrefabsContainer.instance.gameConstants.Chair_Attack ||
              hitType == PrefabsContainer.instance.gameConstants.Table_Attack))
        {
            SetPosition();
        }

        iaAnimationScript.Hit(hitType);
        LevelManager.cameraState = LevelManager.GameCameraState.OWN_FOCUS;
        timeForNextAttack += ((100 - PrefabsContainer.instance.gameConstants.ENEMY_QUICKNESS_VALUE) / 100) * 8;
        // Each hit costs stamina; LoseStamina applies the reduction.
        StartCoroutine(LoseStamina(5));
        float dist = Vector3.Distance(transform.position, player.transform.position);
        int damageIndex = hitType;
        int baseDamage = PrefabsContainer.instance.gameConstants.Damage_Simple_CausedByEnemy[0];

        // Codes below 10 index the simple table directly; codes 20 to 29 and 30 to 39 index the
        // combo and get-up tables after subtracting 20 or 30; any other code keeps entry 0 of the
        // simple table. Example: code 33 uses Damage_GetUp_CausedByEnemy[3].
        if (damageIndex < 10)
        {
            baseDamage = PrefabsContainer.instance.gameConstants.Damage_Simple_CausedByEnemy[damageIndex];
        }
        else if (damageIndex > 19 && damageIndex < 30)
        {
            damageIndex -= 20;
            baseDamage = PrefabsContainer.instance.gameConstants.Damage_Combo_CausedByEnemy[damageIndex];
        }
        else if (damageIndex > 29 && damageIndex < 40)
        {
            damageIndex -= 30;
            baseDamage = PrefabsContainer.instance.gameConstants.Damage_GetUp_CausedByEnemy[damageIndex];
        }
        if (testDamage)
        {
            baseDamage = damageForTest;
        }

        // Stamina scales damage as a percentage: stamina 80 and a base of 10 give 8.
        damageCaused = (stamina * baseDamage) / 100;

        initiatePlayerReaction(damageCaused, hitType);
        LevelManager.instance.AddHit("enemy");

    }
    public bool testDamage;
    public int damageForTest;
    void waitForCombo()
    {

        PrefabsContainer.instance.gameConstants.EnemyComboStatus = false;

    }

    /// <summary>
    /// Sends Impact to the player, then scales the damage by ENEMY_STRENGTH_VALUE percent and by
    /// 1.5 and stores it as playerAnimation's causedDamage; for example, 8 at strength 50 gives 6.
    /// Hit codes 19, 20 to 29 and 59 also trigger the slow-motion camera event.
    /// </summary>
    public void initiatePlayerReaction(float damageCaused, int hitType)
    {

        player.SendMessage("Impact", hitType);

        damageCaused = ((damageCaused * PrefabsContainer.instance.gameConstants.ENEMY_STRENGTH_VALUE) / 100) * 1.5f;

        playerAnimation.Share.hitOnPlayer = true;

        playerAnimation.Share.causedDamage = damageCaused;

        if ((hitType >= 20 && hitType < 30) || hitType == 19 || hitType == 59)
        {
            LevelManager.instance.cameraSlowMotionEffectForEvent(hitType, true, false);
        }
    }

    public void Damage()
    {
        Debug.Log("Enemy's Damage method is called from the animation event");
    }

    public void resumeNormalSpeed()
    {
        Time.timeScale = 1;
    }

    /// <summary>
    /// Re-enables attacks 1 s later and counts the player's successful hit. The pri or sub pool,
    /// chosen by enemyTotalSubstitute % TotalPlayers, is reduced, but enemyLife is then taken from
    /// the Enemies_Life entry of the active fighter, which is 1-based, hence the - 1. At 0 or
    /// below, life clamps to 0, the body drops to ground height and Dead runs; isDead is set here
    /// only outside rumble games.
    /// </summary>
    public void LoseLife(float amount)
    {

        Invoke("enableHit", 1f);
        float lifeLost;

        int specialBonus = 0;
        lifeLost = amount + specialBonus;
        LevelManager.instance.AddSuccessfulHit("player");
        float total;
        if (PrefabsContainer.instance.gameConstants.enemyTotalSubstitute % PrefabsContainer.instance.gameConstants.TotalPlayers == 0)
        {
            PrefabsContainer.instance.gameConstants.subEnemyLife = PrefabsContainer.instance.gameConstants.subEnemyLife - lifeLost;
            total = PrefabsContainer.instance.gameConstants.subEnemyLife;
        }
        else
        {
            PrefabsContainer.instance.gameConstants.priEnemyLife = PrefabsContainer.instance.gameConstants.priEnemyLife - lifeLost;
            total = PrefabsContainer.instance.gameConstants.priEnemyLife;
        }

        PrefabsContainer.instance.gameConstants.Enemies_Life[PrefabsContainer.instance.gameConstants.Enemy_CurrentActive - 1] -= lifeLost;
        total = PrefabsContainer.instance.gameConstants.Enemies_Life[PrefabsContainer.instance.gameConstants.Enemy_CurrentActive - 1];

        PrefabsContainer.instance.gameConstants.enemyLife = total;
        if (PrefabsContainer.instance.gameConstants.enemyLife <= 0)
        {
            PrefabsContainer.instance.gameConstants.enemyLife = 0;
            if (!PrefabsContainer.instance.gameConstants.isPlayingRumbleGame)
            {
                isDead = true;
            }

            transform.position = new Vector3(transform.position.x, 0.05f,
                transform.position.z);
            LevelManager.instance.enemyAnim = AiAnimation.Share.animator;
            LevelManager.instance.playerAnim = playerAnimation.Share.animator;
            gameObject.SendMessage("Dead");

        }

    }

    /// <summary>
    /// Outside rumble games, or when time has ended, the match ends through ManageOnDeath;
    /// otherwise Substitute counts the knockout and either brings in the next fighter or ends the
    /// rumble.
    /// </summary>
    public void Dead()
    {
        if (!PrefabsContainer.instance.gameConstants.isPlayingRumbleGame)
        {
            isDead = true;
            LevelManager.instance.ManageOnDeath();
        }
        else
        {
            if (isTimeEndInRumble)
            {
                isDead = true;
                LevelManager.instance.ManageOnDeath();
            }
            else
                Substitute();
        }
    }

    /// <summary>
    /// Switches the camera to the enemy death view and tells the player it has won.
    /// </summary>
    public void changeCameraStateForDeath()
    {
        LevelManager.cameraState = LevelManager.GameCameraState.ENEMY_DEATH;
        player.SendMessage("Victory");
    }

    public void Impact()
    {

    }

    /// <summary>
    /// isVictory makes later Update calls return before rotation, decisions and substitution.
    /// </summary>
    public void Victory()
    {
        isVictory = true;
        iaAnimationScript.playVictoryAnimation();
    }

    /// <summary>
    /// Adds staminaRecuperationFactor per second, clamps the result to 0 to 100 and publishes it; a
    /// factor of 10 over 0.5 s adds 5.
    /// </summary>
    public void RegenerateStamina()
    {
        if (canRegenerateStamina)
        {
            stamina += Time.deltaTime * staminaRecuperationFactor;
            stamina = Mathf.Clamp(stamina, 0, 100);
            PrefabsContainer.instance.gameConstants.enemyStamina = stamina;
        }
    }

    /// <summary>
    /// Reduces stamina by amount scaled by the ENEMY_STAMINA_VALUE term and publishes it. Only when
    /// stamina goes below zero is it clamped and regeneration stopped for three seconds; a drop to
    /// exactly 0 leaves regeneration on.
    /// </summary>
    public IEnumerator LoseStamina(float amount)
    {
        amount = amount * ((100 - PrefabsContainer.instance.gameConstants.ENEMY_STAMINA_VALUE) / 100);
        stamina -= amount;
        PrefabsContainer.instance.gameConstants.enemyStamina = stamina;

        if (stamina < 0)
        {
            stamina = 0;
            canRegenerateStamina = false;
            yield return new WaitForSeconds(3f);
            canRegenerateStamina = true;
        }
    }



    /// <summary>
    /// Set in Start by the first AiScript to start.
    /// </summary>
    public static AiScript instance;

    int INDEXER;

}
