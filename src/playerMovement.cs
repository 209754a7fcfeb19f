/*
 * Moves the player character through a CharacterController. Each Update measures the distance to
 * the enemy and sets the shared static canMove from both fighters' attack states. It then moves
 * up, or runs the main movement branch unless descending, reads stick input and turns the player
 * toward the enemy or the ladder. FixedUpdate runs the sprint toward the enemy and the descent
 * until grounded. MovePlayer handles one mode per frame: tutorial substitute walk, substitution
 * sprint, walking in to pin, or free stick movement with gravity and camera-state switching.
 * Coroutines lerp the player or the substitute to a position, and a collider hook pushes loose
 * rigidbodies sideways.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using CnControls;
using UnityEngine.SceneManagement;

public class playerMovement : MonoBehaviour
{

    [Header("Timeline Animation for Substitution")]
    public UnityEngine.Playables.PlayableDirector substitutionTimeline_1;
    public UnityEngine.Playables.PlayableDirector substitutionTimeline_2;
    public GameObject substitutionPosition;

    [Space(10)]
    public float movSpeed = 0.3f;
    public float runSpeed = 2;
    public int rotSpeed = 5;
    public float climbSpeed = 0.3f;
    public float gravitySpeed = 9.8f;
    public float rotationSpeed = 45;

    private bool isDead = false;

    public CharacterController controller;
    public GameObject enemy;
    public float distanceFromEnemy;
    public playerAnimation playerAnimationScript;
    /// <summary>
    /// Start sets this only while it is null, so the first playerMovement to start keeps the slot.
    /// </summary>
    public static playerMovement _instance;
    public PlayerSubstituteManager playerSubstituteManagerScript;
    private float playerXPosition;
    private Vector3 startPosition;
    private Quaternion rotInitial;
    public float sprintSpeed = 5;
    public bool sprint;
    [HideInInspector] public bool shouldRotate = true;
    public float turnSmoothDamp = 0.2f;
    public float turnSmoothVelocity;
    public bool moving;
    private Vector2 input;
    private Vector3 moveDirection;
    private GameObject cameraObject;
    //bcz of static variable, canMove become false on gameStart and this need to be initialise again to true
    public static bool canMove = true;
    public bool testCanMove;
    public bool moveDown = false;
    public bool moveUp;
    public bool lookatLadder;
    private Vector3 enemyPosition;
    private Vector3 ladderPosition;
    private Vector3 playerPosition;
    public GameObject Ground;
    public float distanceFromGround;
    public float distanceToStopGrounding = 0.5f;
    public bool moveForPin;
    [System.NonSerialized] public bool stopRotation;
    /// <summary>
    /// Reset to 0.5 on each frame the normal enemy-facing branch runs. The ladder, attack and
    /// impact branches count it down, so they keep turning for at most 0.5 s after that branch last
    /// ran.
    /// </summary>
    [System.NonSerialized] float timeToStopLook;

    /// <summary>
    /// Sprint stops once the enemy is closer than this. Each sprint step that has not yet arrived
    /// raises it by 0.25 while it is below 1.35. Starting from 0, it goes 0.25, 0.5, 0.75, 1.0,
    /// 1.25, 1.5 and then stays at 1.5.
    /// </summary>
    public float distanceTillSprint;

    public float sprintOffset = 0.25f;
    bool startMove;
    public bool gravity = true;
    bool canLerp = true;

    /// <summary>
    /// When set, the free-movement branch of MovePlayer stops it along with the first substitution
    /// timeline and restores canLerp.
    /// </summary>
    Coroutine movePosition_Coroutine;
    Coroutine moveSubstitute_Coroutine;
    private Vector3 currentPos;
    public void Start()
    {

        if (_instance == null)
        {
            _instance = this;
        }

        // Start depends on LevelManager.instance and its currentPlayer already existing, and it
        // reads the enemy from that player's playerStatus.
        startPosition = transform.position;
        playerSubstituteManagerScript = GetComponentInChildren<PlayerSubstituteManager>();
        enemy = LevelManager.instance.currentPlayer.GetComponent<playerStatus>().enemy;
        
        rotInitial = transform.rotation;
        playerAnimationScript = LevelManager.instance.currentPlayer.GetComponent<playerAnimation>();
        
        playerXPosition = transform.position.x;
        cameraObject = GameObject.FindGameObjectWithTag("CameraObject");
        controller = gameObject.GetComponent<CharacterController>();
        canMove = true;
        // Snaps the current player's height to 0.08 and keeps its x and z.
        LevelManager.instance.currentPlayer.transform.position = new Vector3(LevelManager.instance.currentPlayer.transform.position.x, 0.08f, LevelManager.instance.currentPlayer.transform.position.z);
        Ground = GameObject.FindGameObjectWithTag("RingCenter");
    }

    public void Update()
    {
        // This is a full 3D distance, so a height difference counts as well. It feeds the pin
        // range check and the sprint stop.
        distanceFromEnemy = Vector3.Distance(transform.position, enemy.transform.position);

        // Copies canMove before this frame's recompute, so it shows the value left by the previous
        // frame or by another writer.
        testCanMove = canMove;
        // Movement is allowed only while neither the player nor the AI is attacking. GetInput
        // zeroes input otherwise.
        if (playerCombat.currentState != playerCombat.myPlayerState.attack && AiScript.currentState != AiScript.EnemyState.attack)
        {
            canMove = true;
        }
        else
        {
            canMove = false;
        }

        if (!isDead)
        {
            controller = gameObject.GetComponent<CharacterController>();

            // Moving up takes priority. While moveDown is set, MovePlayer is skipped, because
            // FixedUpdate handles the descent.
            if (moveUp)
            {
                MoveUp();
            }
            else
            {
                if (!moveDown)
                {
                    MovePlayer();
                }
                  
            }

            GetInput();
            if (enemy && shouldRotate && !moveDown && !lookatLadder && ActionSwipeListener.instance && !ActionSwipeListener.instance.isSubstitutionTriggered && !PrefabsContainer.instance.gameConstants.isSubsituted && playerCombat.currentState != playerCombat.myPlayerState.attack && playerCombat.currentState != playerCombat.myPlayerState.impact)
            {
                // The enemy point is flattened to the player's height, so only yaw changes. With
                // rotSpeed 5 at 60 fps, each frame moves about 8% of the remaining angle, an eased
                // turn.
                enemyPosition = new Vector3(enemy.transform.position.x, this.transform.position.y, enemy.transform.position.z);
                transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(enemyPosition - transform.position), rotSpeed * Time.deltaTime);
                timeToStopLook = 0.5f;
            
            }
            else if (!moveDown && lookatLadder && timeToStopLook > 0)
            {
              
            
                // Runs only while timeToStopLook is positive, so the turn toward the ladder lasts
                // at most 0.5 s.
                ladderPosition = new Vector3(LevelManager.instance.ladder.transform.position.x, this.transform.position.y, LevelManager.instance.ladder.transform.position.z);
                transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(ladderPosition - transform.position), rotSpeed * Time.deltaTime);
                timeToStopLook -= Time.deltaTime;
            }
            else if (playerCombat.currentState == playerCombat.myPlayerState.attack && timeToStopLook > 0)
            {
                enemyPosition = new Vector3(enemy.transform.position.x, this.transform.position.y, enemy.transform.position.z);
                // A blend factor of 1 snaps the rotation fully onto the enemy in one frame.
                transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(enemyPosition - transform.position), 1);
                timeToStopLook -= Time.deltaTime;
            }
            else if (playerCombat.currentState == playerCombat.myPlayerState.impact && timeToStopLook > 0)
            {
                enemyPosition = new Vector3(enemy.transform.position.x, this.transform.position.y, enemy.transform.position.z);
                transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(enemyPosition - transform.position), 1);
                playerPosition = new Vector3(this.transform.position.x, LevelManager.instance.enemy.transform.position.y, this.transform.position.z);
                // During impact both fighters snap to face each other. The player's point is
                // flattened to the enemy's height.
                LevelManager.instance.enemy.transform.rotation = Quaternion.Slerp(LevelManager.instance.enemy.transform.rotation, Quaternion.LookRotation(playerPosition - LevelManager.instance.enemy.transform.position), 1);
                timeToStopLook -= Time.deltaTime;
            }
            
        }

    }

    private void FixedUpdate()
    {
        if (sprint)
        {
            Sprint();
        }
       
        // Ground is the RingCenter-tagged object found in Start, so that object must exist.
        distanceFromGround = Vector3.Distance(transform.position, Ground.transform.position);
        // The descent continues each physics step until the controller reports grounded. MoveDown
        // also clears moveUp.
        if (moveDown && !controller.isGrounded)
        {
            MoveDown();
            
        }

    }

    private void GetInput()
    {
        // Get the input vector from kayboard or analog stick
        if (canMove)
        {
            input = new Vector2(CnInputManager.GetAxis("Horizontal"), CnInputManager.GetAxis("Vertical"));



        }
        else
        {
            input = Vector2.zero;
        }


        // Any non-zero stick value counts as moving, including a zeroed input when canMove is
        // false, which reads as not moving.
        moving = input != Vector2.zero ? true : false;
    }

    private void MoveUp()
    {
        controller.Move(transform.up * Time.deltaTime * climbSpeed);
        // Zeroes the pitch so the body stays upright while moving along its up axis.
        transform.localEulerAngles = new Vector3(0f, transform.localEulerAngles.y, transform.localEulerAngles.z);

        playerAnimation.Share.Walk(0);
        playerAnimationScript.Sprint(false);
    }

    void MoveDown()
    {
        
        // Disables enemy facing. It is turned back on only in the free-movement branch when the
        // stick is idle and no substitute is active.
        shouldRotate = false;
        moveUp = false;
        transform.localEulerAngles = new Vector3(0f, transform.localEulerAngles.y, transform.localEulerAngles.z);
        
        // In FixedUpdate Time.deltaTime returns the fixed step, so the descent runs at
        // gravitySpeed units per second.
        controller.Move(transform.up * -Time.deltaTime * gravitySpeed);
        playerAnimation.Share.Walk(0);
        playerAnimationScript.Sprint(false);
      
    }
    private void MovePlayer()
    {
        // The first matching branch wins, in this order: tutorial substitute, substitution sprint,
        // walking in to pin, then free movement.
        if (PrefabsContainer.instance.gameConstants.mode == GameConstants.GameMode.TUTORIAL && PrefabsContainer.instance.gameConstants.inTutotialSubstitute)
        {
            shouldRotate = false;
            // SelectedSubstitute counts from 1, so selecting substitute 1 looks at element 0.
            transform.LookAt(LevelManager.instance.Player_Substitutes[PrefabsContainer.instance.gameConstants.SelectedSubstitute - 1].transform.position);
            playerAnimation.Share.Walk(1);
        }
        else if (ActionSwipeListener.instance && ActionSwipeListener.instance.isSubstitutionTriggered)
        {
            // Runs only until the substitute manager takes over, and marks the substitution as in
            // progress.
            if (!playerSubstituteManagerScript.isSubstitutionTriggered)
            {
                PrefabsContainer.instance.gameConstants.substitueInProgress = true;
                transform.LookAt(LevelManager.instance.Player_Substitutes[PrefabsContainer.instance.gameConstants.SelectedSubstitute - 1].transform.position);
                playerAnimationScript.Sprint(true);
            }
        }
        else if (moveForPin)
        {
            // Walks toward the enemy until within 2.1 units, then stops, calls Pin once and clears
            // moveForPin so this branch does not repeat.
            if (distanceFromEnemy > 2.1f)
            {
                transform.LookAt(enemy.transform.position);
                playerAnimationScript.Walk(1);
            }
            else
            {
                playerAnimationScript.Walk(0);
                LevelManager.instance.Pin();
                moveForPin = false;
            }
                
        }
        else
        {
            if(movePosition_Coroutine != null)
            {
                StopCoroutine(movePosition_Coroutine);
                substitutionTimeline_1.Stop();
                canLerp = true;

            }
        

            LevelManager.instance.currentPlayer.transform.position = new Vector3(LevelManager.instance.currentPlayer.transform.position.x, LevelManager.instance.currentPlayer.transform.position.y, LevelManager.instance.currentPlayer.transform.position.z);
            Vector3 stickDirection = new Vector3(input.x, 0, input.y);
            // Maps the stick into camera space, so pushing up moves away from the camera.
            stickDirection = cameraObject.transform.TransformDirection(stickDirection);

            if (moving)
            {
                LevelManager.cameraState = LevelManager.GameCameraState.Movement_Focus;
            }
            else
            {
                // Releasing the stick returns to OWN_FOCUS only from Movement_Focus, so other
                // camera states set elsewhere are left alone.
                if (LevelManager.cameraState == LevelManager.GameCameraState.Movement_Focus)
                {
                    LevelManager.cameraState = LevelManager.GameCameraState.OWN_FOCUS;
                }
            }

            // The facing is taken from the stick direction only when a direction exists.
            if (stickDirection != Vector3.zero || input != Vector2.zero)
            {
                LevelManager.instance.currentPlayer.transform.rotation = Quaternion.LookRotation(stickDirection);

            }
            if (gravity)
            {
                Vector3 gravityVec = Vector3.zero;
                gravityVec.y -= gravitySpeed;
                // Moves down at a constant rate, not an accelerating one. At 9.8 and 60 fps that
                // is about 0.16 units per frame.
                LevelManager.instance.currentPlayer.GetComponent<playerMovement>().controller.Move(gravityVec * Time.deltaTime);
            }

            // Stick held: walk, and stop enemy facing. Idle and not sprinting: idle, and face the
            // enemy again unless a substitute is active. Sprinting: only the walk stops.
            if (input != Vector2.zero)
            {
                playerAnimationScript.Walk(1);
                playerAnimationScript.Sprint(false);
                shouldRotate = false;
            }
            else if (!sprint)
            {
                playerAnimationScript.Walk(0);
                playerAnimationScript.Sprint(false);
                if (!LevelManager.instance.substitute)
                    shouldRotate = true;

            }
            else
            {
                playerAnimationScript.Walk(0);
            }

            // Reads the raw axes again, ignoring canMove, so this reset happens only when the
            // stick is actually released.
            if (CnInputManager.GetAxis("Horizontal") == 0 && CnInputManager.GetAxis("Vertical") == 0)
            {
                if (!sprint && !LevelManager.instance.substitute)
                {
                    shouldRotate = true;
                    playerAnimationScript.Sprint(false);
                }
            }
        }



    }

    private void Sprint()
    {


        moveDirection = new Vector3(0f, 0f, sprintSpeed * Time.deltaTime);


        // Transform the input rotation to the same local space as its parent
        moveDirection = transform.TransformDirection(moveDirection);

        moveDirection *= movSpeed;
        playerAnimationScript.Sprint(true);


        enemyPosition = new Vector3(enemy.transform.position.x, this.transform.position.y, enemy.transform.position.z);
        // Snaps to face the enemy on every sprint step, using the enemy point flattened to the
        // player's height.
        transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(enemyPosition - transform.position), 1);
        {
            if (distanceFromEnemy < distanceTillSprint)
            {
                sprint = false;
                // On arrival, sprint ends, pickup items are activated and playerCombat places the
                // player.
                LevelManager.instance.Activate_PickupItems();
                playerAnimationScript.Sprint(false);

                GetComponent<playerCombat>().SetPosition();
            }
            else 
                if (distanceTillSprint < 1.35f)
            {
                distanceTillSprint += 0.25f;
            }
        }
    }
    /// <summary>
    /// This method will change this gameObject position to target position
    /// </summary>
    /// <param name="position">final position where we have to go</param>
    /// <param name="timeToMove">Time to travel this distance</param>
    /// <returns></returns>
    public IEnumerator MoveToPosition(Transform transform, Vector3 position, float timeToMove)
    {
       
        
        // canLerp stays false while the lerp runs. It comes back true at the end, or when the
        // free-movement branch stops the stored coroutine.
        canLerp = false;
        substitutionPosition.transform.position = transform.position;
        playerAnimation.Share.animator.SetTrigger("JumpSubstitute");
        
       
        PlayerInstantiationScript subPlayer = LevelManager.instance.substitutePlayer.GetComponent<PlayerInstantiationScript>();

        // Sets ringEntry on each active substitute model. subOuterPlayer ends as the last active
        // one, or element 0 if none is active.
        Animator subOuterPlayer = subPlayer.Players[0].GetComponent<Animator>();

        for (int i = 0; i < subPlayer.Players.Count; i++)
        {
            if (subPlayer.Players[i].activeInHierarchy)
            {
                subOuterPlayer = subPlayer.Players[i].GetComponent<Animator>();
                subOuterPlayer.SetBool("ringEntry", true);
            }
        }

        Vector3 subPlayerPosition = LevelManager.instance.Player_Substitutes[PrefabsContainer.instance.gameConstants.SelectedSubstitute - 1].transform.position;
        currentPos = transform.position;

        float t = 0f;
        while (t < 1)
        {
            // t grows by deltaTime/timeToMove, so 0.5 s at 60 fps takes about 30 frames.
            // Vector3.Lerp clamps t, so an overshoot past 1 lands exactly on the target.
            t += Time.deltaTime / timeToMove;
            transform.position = Vector3.Lerp(currentPos, position, t);
            transform.LookAt(subPlayerPosition);
            yield return new WaitForEndOfFrame();
        }

        canLerp = true;
        // The transform-end event fires only after the lerp finishes.
        EventManager.TriggerEvent(EventManager.instance.OnTransfromEnd);
    }

    IEnumerator MoveToPosition_Enemy(Transform transform, Vector3 position, float timeToMove)
    {
        // Lerps LevelManager's substitutePlayer to the position, holds it there for 0.1 s, then
        // returns it to where it started.
        currentPos = LevelManager.instance.substitutePlayer.transform.position;
        float t = 0f;
        while (t < 1)
        {
            t += Time.deltaTime / timeToMove;
            LevelManager.instance.substitutePlayer.transform.position = Vector3.Lerp(currentPos, position, t);
            yield return null;
        }

        yield return new WaitForSeconds(0.1f);

        LevelManager.instance.substitutePlayer.transform.position = currentPos;
    }

 /// <summary>
 /// Multiplies the horizontal hit direction to give the pushed body's new velocity.
 /// </summary>
 public float pushPower = 2.0f;

 

    /// <summary>
    /// No push on a missing or kinematic body, a downward hit, while the player is in impact, or
    /// once either life is at or below zero. Otherwise the velocity is replaced; for example,
    /// moveDirection (0.6, 0, 0.8) gives (1.2, 0, 1.6).
    /// </summary>
    void OnControllerColliderHit(ControllerColliderHit hit)
    {
        Rigidbody body = hit.collider.attachedRigidbody;

        // no rigidbody
        if (body == null || body.isKinematic)
        {
            return;
        }

        // We dont want to push object below us
        if (hit.moveDirection.y < -0.3f)
        {
            return;
        }
        if(playerCombat.currentState == playerCombat.myPlayerState.impact)
        {
            return;
        }
        

        if (PrefabsContainer.instance.gameConstants.playerLife <= 0 ||
            PrefabsContainer.instance.gameConstants.enemyLife <= 0)
        {
            return;
        }

        // Calculate push direction from move direction,
        // we only push objects to the sides never up and down
        Vector3 pushDir = new Vector3(hit.moveDirection.x, 0, hit.moveDirection.z);

        // Apply the push
        body.velocity = pushDir * pushPower;
    }


    public void Dead()
    {
        // Update then skips movement and facing, but FixedUpdate still runs the sprint and the
        // descent.
        isDead = true;
    }
}
