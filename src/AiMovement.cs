/*
 * Moves the opponent around the ring, mostly by feeding walk and sprint parameters to
 * AiAnimation.Share and its Animator rather than moving the transform. Update runs the scripted
 * moves: closing in on the player, leaving or returning from a substitute, reaching a weapon or
 * the ring origin, and the after-death run of fetching a weapon, returning and climbing. It also
 * applies gravity. FixedUpdate runs free roaming: distance sets a priority, the priority sets a
 * random roll's range, and the roll picks a walk state held for a random time.
 */
using UnityEngine;
using UnityEngine.UI;

public class AiMovement : MonoBehaviour
{

    public enum WalkState
    {
        idle,
        left,
        right,
        forward,
        backward
    }
    public enum Priority
    {
        idle,
        left,
        right,
        forward,
        backward,
        other
    }
    /// <summary>
    /// Only the first instance to wake is kept; in rumble games Update moves that instance,
    /// whichever object is running.
    /// </summary>
    public static AiMovement _instance;

    public bool gravity = true;
    public bool canMove;
    public bool shouldWait;
    public float sprintSpeed = 1.8f;
    public float movementSpeed = 0.8f;
    public float distance;
    public float rayDistance = 100;
    public GameObject targetSelected;
    public bool shouldMoveTowardsWeapon;
    public float distanceFromWeapon;
    public Transform weaponTarget;
    /// <summary>
    /// Point set by RotateTowards; MoveForSubstitute faces it and measures distance to it while
    /// returning.
    /// </summary>
    Vector3 target;
    public bool moveToOrigin;
    public bool foundWeapon;
    public bool moveTowardsPlayer;
    public float distanceFromPlayer;
    GameObject player;
    /// <summary>
    /// Roll range used for Priority.other.
    /// </summary>
    int minDefault = -10;
    int maxDefault = 10;
    public bool enableAfterDeath;
    public bool moveUp;
    public bool moveDown;
    public bool managePositions;
    public bool death_MoveToWeapon;
    public bool death_MoveToOrigin;

    public float upMoveSpeed;
    public float gravitySpeed;
    float distanceFrom;
    public Animator anim;
    public GameObject death_Weapon;

    CharacterController cController;
    bool calledToEnable;
    bool calledToDisable;

    /// <summary>
    /// Last roll. minRange and maxRange are ints, so Random.Range returns an integer from minRange
    /// up to maxRange - 1.
    /// </summary>
    public float move;
    [SerializeField] int minRange;
    [SerializeField] int maxRange;
    bool collidedWithWall;
    public float pushPower = 2.0f;

    [Header("Time duration to wait and then react")]
    public float timeSpawn;
    [Header("Time duration to wait and then react")]
    public float currentTime;
    public float forwardMaxDistance;
    public float backwardMaxDistance;
    /// <summary>
    /// Each vector gives the min (x) and max (y) seconds for holding that state; for idleTime only
    /// y is read, by Reset.
    /// </summary>
    public Vector2 leftTime;
    public Vector2 rightTime;
    public Vector2 forwardTime;
    public Vector2 idleTime;

    /// <summary>
    /// Static, so every instance reads and writes the same walk state and priority.
    /// </summary>
    public static WalkState currentState;
    public static Priority currentPriority;

    /// <summary>
    /// FixedUpdate does nothing while this is false.
    /// </summary>
    public bool AIEnabled;

    /// <summary>
    /// Text copies of the static state and priority, refreshed each FixedUpdate so that they show
    /// in the inspector.
    /// </summary>
    [Header("For Testing Purpose")]
    public string walkState;
    public string currentPriority_Testing;
    private void Awake()
    {
        if (_instance == null)
        {
            _instance = this;
        }
    }

    void Start()
    {
        cController = GetComponent<CharacterController>();
        player = LevelManager.instance.player;
        managePositions = true;
        death_MoveToWeapon = true;
        // Reads AiAnimation.Share, so that component must have woken and chosen its animator
        // before this Start runs.
        anim = AiAnimation.Share.animator;
        currentTime = Random.Range(5f, 10f);
        AIEnabled = true;
    }

    void Update()
    {

        // Closing in on the player overrides everything else: sprint until within 2.1 units while
        // clearing the weapon, substitute and origin moves, then stop and call LevelManager.Pin.
        // The early return also skips gravity for these frames.
        if (moveTowardsPlayer)
        {
            if (playerMovement._instance.distanceFromEnemy > 2.1f)
            {
                MoveTowardsPlayer();
                shouldMoveTowardsWeapon = canMove = moveToOrigin = false;

            }
            else
            {
                moveTowardsPlayer = false;
                LevelManager.instance.Pin();
                AiAnimation.Share.Walk(0);
            }
            return;
        }

        // In rumble games this object snaps to LevelManager's enemy each frame and
        // MoveTowardsTarget is not run.
        if (PrefabsContainer.instance.gameConstants.isPlayingRumbleGame)
        {
            _instance.transform.position = LevelManager.instance.enemy.transform.position;
            MoveForSubstitute();
        }
        else
        {
            // Order matters: outside a substitute, MoveForSubstitute zeroes walk and sprint, and
            // MoveTowardsTarget may set sprint again in the same frame.
            MoveForSubstitute();
            MoveTowardsTarget();
        }

        // After-death stages run in order. The weapon and then the origin are reached while either
        // flag is set. AfterDeath then runs until being within 1 unit of the origin clears
        // managePositions. Last comes the climb (moveUp) or descent (moveDown).
        if (enableAfterDeath)
        {
            if (death_MoveToWeapon || death_MoveToOrigin)
            {
                MoveToWeapon();
                Debug.Log("Deat Moving towards weapon ---------- 1");
            }
            else
            {
                if (managePositions)
                {
                    AfterDeath();
                }
                else
                {
                    if (moveUp)
                    {
                        MoveUp();
                    }
                    else if (moveDown)
                    {
                        MoveDown();
                    }
                }
            }
        }

        // Constant downward speed, not acceleration: gravitySpeed units per second every frame.
        // MoveUp switches it off.
        if (gravity)
        {
            Vector3 gravityVec = Vector3.zero;
            gravityVec.y -= gravitySpeed;
            cController.Move(gravityVec * Time.deltaTime);
        }

    }
    public void StartAfterDeath()
    {
        // The after-death stages start 3 s after this call.
        Invoke("Enable_AfterDeath", 3f);
    }
    void Enable_AfterDeath()
    {
        enableAfterDeath = true;

        var boxCollider = death_Weapon.GetComponent<BoxCollider>();
        var rigidBody = death_Weapon.GetComponent<Rigidbody>();
        var pickItemManager = death_Weapon.GetComponent<PickItemManager>();

        // Removing the weapon's Rigidbody, collider and PickItemManager stops physics and pickup
        // handling on it before it is carried; Destroy takes effect at the end of the frame.
        Destroy(rigidBody);
        Destroy(boxCollider);
        Destroy(pickItemManager);
    }
    void MoveToWeapon()
    {
        Vector3 targetPos = new Vector3();
        if (death_MoveToWeapon)
        {
            // Targets keep this object's own height, so LookAt turns only around the vertical
            // axis.
            targetPos = new Vector3(death_Weapon.transform.position.x, transform.position.y, death_Weapon.transform.position.z);
        }
        else if (death_MoveToOrigin)
        {
            targetPos = new Vector3(LevelManager.instance.ringOrigin.transform.position.x, transform.position.y, LevelManager.instance.ringOrigin.transform.position.z);
        }
        else
        {
            return;
        }
        Debug.Log("Deat Moving towards weapon ---------- 2");


        distanceFrom = Vector3.Distance(transform.position, targetPos);

        // The stop radius is 1.1 units for the weapon and 0.8 for the origin. The move itself
        // comes from the walk parameters; this method only turns.
        if ((death_MoveToWeapon && distanceFrom > 1.1f) || (death_MoveToOrigin && distanceFrom > 0.8f))
        {
            transform.LookAt(targetPos);
            AiAnimation.Share.Walk(1);
            AiAnimation.Share.Sprint(false);
        }
        else
        {
            if (death_MoveToWeapon)
            {
                AiWeaponController._instance.AssignToHand(death_Weapon);
                AiAnimation.Share.Walk(0);
                AiAnimation.Share.Sprint(false);
                // On arrival the weapon goes to the hand and the trip to the origin starts 3 s
                // later. calledToEnable is never reset, so that trip is scheduled at most once.
                if (!calledToEnable)
                {
                    Invoke("Enable_MoveToOrigin", 3f);
                    death_MoveToWeapon = false;
                    calledToEnable = true;
                    foundWeapon = false;
                }
            }
            else if (death_MoveToOrigin)
            {
                AfterDeath();
                AiAnimation.Share.Walk(0);
                AiAnimation.Share.Sprint(false);
                // The same single-shot guard applies here: 3 s after reaching the origin,
                // Enable_MovedToOrigin starts the climb.
                if (!calledToDisable)
                {
                    death_MoveToOrigin = false;
                    Invoke("Enable_MovedToOrigin", 3f);
                    calledToDisable = true;
                }
            }
        }
    }
    void Enable_MoveToOrigin()
    {
        death_MoveToOrigin = true;
    }
    void Enable_MovedToOrigin()
    {
        death_MoveToWeapon = false;
        moveUp = true;
        // The Climb animation and the upward movement start together, and TitleRewardController's
        // collider is enabled at the same moment.
        AiAnimation.Share.animator.SetBool("Climb", true);
        TitleRewardController.instance.EnableCollider();
    }

    void AfterDeath()
    {
        float dist = Vector3.Distance(transform.position, LevelManager.instance.ringOrigin.transform.position);
        // Within 1 unit of the origin: hide the weapon, show the ladder turned horizontally toward
        // this object, face the ladder and tilt 10 degrees about X. Clearing managePositions moves
        // Update on to climbing.
        if (dist < 1)
        {
            death_Weapon.SetActive(false);
            LevelManager.instance.ladder.SetActive(true);
            Vector3 targetLadderPos = new Vector3(transform.position.x, LevelManager.instance.ladder.transform.position.y, transform.position.z);
            LevelManager.instance.ladder.transform.LookAt(targetLadderPos);
            transform.LookAt(LevelManager.instance.ladder.transform);
            transform.localEulerAngles = new Vector3(10, transform.localEulerAngles.y, transform.localEulerAngles.z);
            managePositions = false;
        }
    }

    void MoveUp()
    {
        gravity = false;
        // Moves along this object's own up axis, which AfterDeath tilted by 10 degrees, so the
        // climb follows the ladder's slant; gravity is switched off for the climb.
        transform.localPosition += transform.up * Time.deltaTime * upMoveSpeed;
    }

    void MoveDown()
    {
        // Levels the pitch left by AfterDeath, re-enables the controller if needed, and moves down
        // along -up until the controller reports ground.
        transform.localEulerAngles = new Vector3(0, transform.localEulerAngles.y, transform.localEulerAngles.z);

        if (cController == null)
        {
            cController = GetComponent<CharacterController>();
        }
        if (!cController.enabled)
        {
            cController.enabled = true;
        }
        if (!cController.isGrounded)
        {
            cController.Move(-transform.up * gravitySpeed * Time.deltaTime);
        }
    }

    void MoveForSubstitute()
    {
        // Runs only while the enemy is in a substitute; otherwise it zeroes walk and sprint.
        if (PrefabsContainer.instance.gameConstants.enemyInSubstitute)
        {


            // canMove false means returning: face target and sprint toward it, unless told to wait
            // or while isEnemyGoingOut is set. Within 2.2 units the fight resumes: the joystick
            // and action buttons come back, the substitute flag clears, AiScript goes idle and
            // attackWhenSubstitute is set.
            if (!canMove)
            {
                transform.LookAt(target);
                if (shouldWait)
                {
                    AiAnimation.Share.Walk(0);
                    AiAnimation.Share.Sprint(false);
                    return;
                }

                if (PrefabsContainer.instance.gameConstants.isEnemyGoingOut)
                {
                    AiAnimation.Share.Walk(0);
                    AiAnimation.Share.Sprint(false);
                }
                else
                {
                    if (!PrefabsContainer.instance.gameConstants.isEnemyGoingOut)
                    {
                        distance = Vector3.Distance(transform.position, target);
                        if (distance < 2.2f)
                        {
                            AiAnimation.Share.Walk(0);
                            AiAnimation.Share.Sprint(false);

                            HUDMenu.Share.ShowJoystick();
                            ActionSwipeListener.instance.ActionButtons.SetActive(true);

                            PrefabsContainer.instance.gameConstants.enemyInSubstitute = false;
                            AiScript.currentState = AiScript.EnemyState.idle;
                            AiScript.instance.attackWhenSubstitute = true;

                        }
                        else
                        {
                            AiAnimation.Share.Walk(0);
                            AiAnimation.Share.Sprint(true);
                        }
                    }
                }
            }
            else
            {

                if (canMove)
                {
                    // Enemy_SelectedSubstitute is 1-based. && binds tighter than ||, so the test
                    // is distance > 1, or any distance above 0 in rumble games.
                    transform.LookAt(LevelManager.instance.Enemy_Substitutes[(PrefabsContainer.instance.gameConstants.Enemy_SelectedSubstitute) - 1].transform.position);
                    distance = Vector3.Distance(transform.position, LevelManager.instance.Enemy_Substitutes[(PrefabsContainer.instance.gameConstants.Enemy_SelectedSubstitute) - 1].transform.position);
                    if (distance > 1 || PrefabsContainer.instance.gameConstants.isPlayingRumbleGame && distance > 0f)
                    {
                        AiAnimation.Share.Sprint(true);
                    }
                }
            }

            return;
        }
        AiAnimation.Share.Walk(0);
        AiAnimation.Share.Sprint(false);
    }

    public void RotateTowards(Vector3 position)
    {
        target = position;
    }

    void EnableWeaponCollider()
    {
        // Layers switch as a pair. This object and all pickup items go on layer 9 once the weapon
        // is reached, and on 13 and 16 while it is being approached.
        gameObject.layer = 9;
        for (int i = 0; i < LevelManager.instance.pickupItems.Length; i++)
        {
            LevelManager.instance.pickupItems[i].layer = 9;
        }

    }
    void DisableWeaponCollider()
    {
        gameObject.layer = 13;
        for (int i = 0; i < LevelManager.instance.pickupItems.Length; i++)
        {
            LevelManager.instance.pickupItems[i].layer = 16;
        }
    }

    void MoveTowardsTarget()
    {
        Vector3 targetPos = new Vector3();
        // The weapon takes precedence over the origin when both flags are set.
        if (shouldMoveTowardsWeapon)
        {
            targetPos = new Vector3(weaponTarget.position.x, transform.position.y, weaponTarget.position.z);
            DisableWeaponCollider();
        }
        else if (moveToOrigin)
        {
            targetPos = new Vector3(LevelManager.instance.ringOrigin.transform.position.x, transform.position.y, LevelManager.instance.ringOrigin.transform.position.z);
            Debug.LogError("moving towards ring as moving towards target");
        }
        else
        {
            return;
        }


        distanceFromWeapon = Vector3.Distance(transform.position, targetPos);

        // The stop radius is 1.2 units for the weapon and 0.25 for the origin. canAutoRotate is
        // turned off while moving here and back on at arrival.
        if ((shouldMoveTowardsWeapon && distanceFromWeapon > 1.2f) || (moveToOrigin && distanceFromWeapon > 0.25f))
        {
            if (AiScript.instance.canAutoRotate)
            {
                AiScript.instance.canAutoRotate = false;
            }
            transform.LookAt(targetPos);
            Debug.LogError("moving towards the target MoveTowardsTarget");
            AiAnimation.Share.Walk(0);
            AiAnimation.Share.Sprint(true);
        }
        else
        {
            if (!AiScript.instance.canAutoRotate)
            {
                AiScript.instance.canAutoRotate = true;
            }

            if (shouldMoveTowardsWeapon)
            {
                // Arriving at the weapon starts AiScript's weapon attack and restores the layers
                // changed during the approach.
                AiScript.instance.AttackWithWeapon();
                shouldMoveTowardsWeapon = false;
                AiAnimation.Share.Walk(0);
                AiAnimation.Share.Sprint(false);

                EnableWeaponCollider();

            }
            else if (moveToOrigin)
            {
                // Arriving at the origin clears enemyGoingBack.
                moveToOrigin = false;
                PrefabsContainer.instance.gameConstants.enemyGoingBack = false;
                AiAnimation.Share.Walk(0);
                AiAnimation.Share.Sprint(false);
            }
        }
    }
    void MoveTowardsPlayer()
    {
        transform.LookAt(LevelManager.instance.player.transform);
        Debug.LogError("MOVING TOWARDS");
        AiAnimation.Share.Walk(0);
        AiAnimation.Share.Sprint(true);
    }


    /// <summary>
    /// Free roaming in fixed steps: gates first, then a priority from distance, then a roll when
    /// the countdown ends, then the walk state's animation.
    /// </summary>
    void FixedUpdate()
    {
        walkState = currentState.ToString();
        currentPriority_Testing = currentPriority.ToString();
        if (!AIEnabled)
        {
            return;
        }
        if (PrefabsContainer.instance.gameConstants.playerLife <= 0 || PrefabsContainer.instance.gameConstants.enemyLife <= 0)
        {
            return;
        }

        // If either fighter is in any state other than idle, the walk stops and the roll is
        // skipped; currentTime does not count down meanwhile.
        if (AiScript.currentState != AiScript.EnemyState.idle || playerCombat.currentState != playerCombat.myPlayerState.idle)
        {
            Idle();
            return;
        }


        if (PrefabsContainer.instance.gameConstants.mode == GameConstants.GameMode.TUTORIAL)
        {
            // In the tutorial the priority is left alone. When the player is over 1.8 units away
            // and attacks[4] is not set, rolls run from 7 to 9, all of them forward. Otherwise the
            // range 0 to 0 rolls 0, which maps to idle.
            if (playerMovement._instance.distanceFromEnemy > 1.8f && !TutorialMenuManager.instance.attacks[4])
            {
                minRange = 7; maxRange = 10;
            }
            else
            {
                minRange = 0; maxRange = 0;
                Idle();
            }
        }
        else
        if (playerMovement._instance.distanceFromEnemy > Random.Range(3.5f, 5.2f))
        {
            // Reached when the distance beats a threshold drawn afresh each step between 3.5 and
            // 5.2 units, so at 4 units the enemy sometimes advances and sometimes falls through to
            // the later tests.
            currentPriority = Priority.forward;
            ChangePriority();
        }
        else if (playerMovement._instance.distanceFromEnemy < 2f)
        {
            // Under 2 units, the backward range gives rolls from -11 to 4.
            currentPriority = Priority.backward;
            ChangePriority();
        }
        else if (AiScript.instance.canAttack && playerMovement._instance.distanceFromEnemy > 2.09f)
        {

            // Between 2.09 units and the forward threshold, the enemy advances only when AiScript
            // can attack.
            currentPriority = Priority.forward;
            ChangePriority();
        }
        else
        {
            currentPriority = Priority.other;
            ChangePriority();
        }
        if (currentTime <= 0)
        {

            // Integer rolls map as follows: -10 to -6 backward, -3 to -1 left, 1 to 3 right, 6 to
            // 9 forward, and -11, -5, -4, 0, 4 and 5 idle. A forward priority (5 up to at most 9)
            // therefore advances on 6 to 9 and idles on 5.
            currentTime = 0;
            move = Random.Range(minRange, maxRange);
            if (move < -5 && move > -11)
            {
                currentState = WalkState.backward;
                currentTime = timeSpawn;
                // Each pick also schedules Reset for the end of its hold time, which forces idle
                // and starts a fresh countdown before the next roll.
                Invoke("Reset", currentTime);

            }
            else if (move < -0.9f && move > -4)
            {
                currentState = WalkState.left;
                currentTime = Random.Range(leftTime.x, leftTime.y);
                Invoke("Reset", currentTime);

            }
            else if (move < 4 && move > 0.9f)
            {
                currentState = WalkState.right;
                currentTime = Random.Range(rightTime.x, rightTime.y);
                Invoke("Reset", currentTime);

            }
            else if (move < 11 && move > 5)
            {
                currentState = WalkState.forward;
                currentTime = Random.Range(forwardTime.x, forwardTime.y);
                Invoke("Reset", currentTime);

            }
            else
            {
                currentState = WalkState.idle;
                currentTime = timeSpawn;
                Invoke("Reset", currentTime);

            }

        }
        else
        {
            // Time.deltaTime inside FixedUpdate is the fixed step length.
            currentTime -= Time.deltaTime;
        }

        switch (currentState)
        {
            case WalkState.backward:
                // Backward only calls Idle, so a backward pick stands still.
                Backward();
                break;
            case WalkState.forward:
                Forward();
                break;
            case WalkState.left:
                Left();
                break;
            case WalkState.right:
                Right();
                break;
            case WalkState.idle:
                Idle();
                break;
        }
    }

    public void ChangePriority()
    {
        // Priorities other than backward, forward and other keep the last range. The forward upper
        // bound is redrawn as 8, 9 or 10 on each call.
        switch (currentPriority)
        {
            case Priority.backward:
                minRange = -11;
                maxRange = 5;
                break;
            case Priority.forward:
                minRange = 5;
                maxRange = Random.Range(8, 11);
                break;
            case Priority.other:
                minRange = minDefault;
                maxRange = maxDefault;
                break;
        }
    }

    void Idle()
    {
        AiAnimation.Share.animator.SetBool("E_Walk", false);
    }
    void Left()
    {
        // EnemyWalk selects the gait (-2 left, 2 right, 8 forward), while E_Walk switches walking
        // on.
        AiAnimation.Share.animator.SetBool("E_Walk", true);
        AiAnimation.Share.animator.SetFloat("EnemyWalk",-2);
    }
    void Right()
    {
        AiAnimation.Share.animator.SetBool("E_Walk", true);
        AiAnimation.Share.animator.SetFloat("EnemyWalk", 2);
    }
    void Forward()
    {
        // Forward stops short of the player: at 1.7 units in the tutorial and 2 units otherwise.
        if (PrefabsContainer.instance.gameConstants.mode == GameConstants.GameMode.TUTORIAL)
        {
            if (playerMovement._instance.distanceFromEnemy > 1.7f)
            {
                AiAnimation.Share.animator.SetBool("E_Walk", true);
                AiAnimation.Share.animator.SetFloat("EnemyWalk", 8);
            }
            else
            {
                Idle();
            }
            return;
        }
        if (playerMovement._instance.distanceFromEnemy > 2f)
        {
            AiAnimation.Share.animator.SetBool("E_Walk", true);
            AiAnimation.Share.animator.SetFloat("EnemyWalk", 8);
        }
        else
        {
            Idle();

        }
    }
    void Backward()
    {
        Idle();
    }
    /// <summary>
    /// The idle pause runs from 0.5 s up to 0.5 s below idleTime.y.
    /// </summary>
    void Reset()
    {
        // Runs by name through Invoke at the end of every hold; the fresh countdown then elapses
        // before FixedUpdate rolls again.
        currentState = WalkState.idle;
        currentTime = Random.Range(0.5f, idleTime.y-0.5f);
    }

    void OnControllerColliderHit(ControllerColliderHit hit)
    {
        // Pushes only loose rigidbodies. Missing or kinematic bodies, hits from above such as
        // standing on a body, and hits while the player attacks are all ignored.
        Rigidbody body = hit.collider.attachedRigidbody;
        // no rigidbody
        if (body == null || body.isKinematic)
            return;
        if (hit.moveDirection.y < -0.3f)
            return;
        if (playerCombat.currentState == playerCombat.myPlayerState.attack)
        {
            return;
        }

        // Hits on the ring ground, walls and ring collider set collidedWithWall, but only when
        // those objects carry a non-kinematic Rigidbody, because the checks above return first.
        if (hit.transform.gameObject.tag == "RingGround" || hit.transform.gameObject.tag == "wall" || hit.transform.gameObject.tag == "RingCollider")
        {
            collidedWithWall = true;
        }

        if (PrefabsContainer.instance.gameConstants.playerLife <= 0 || PrefabsContainer.instance.gameConstants.enemyLife <= 0)
            return;

        // The push is horizontal because the hit direction's y is dropped: a move of (0.6, -0.2,
        // 0.8) with pushPower 2 sets velocity (1.2, 0, 1.6).
        Vector3 pushDir = new Vector3(hit.moveDirection.x, 0, hit.moveDirection.z);
        body.velocity = pushDir * pushPower;


    }

}
