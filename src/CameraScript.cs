/*
 * Drives the match camera in one of two modes chosen by useCamera. In Custom mode, LateUpdate
 * finds the tagged player and enemy focus transforms, sets LevelManager.cameraState from
 * substitution, weapon and chair flags, and moves this transform with smoothFollow toward
 * whichever transform that state selects. In Cinemachine mode, LateUpdate stops after target
 * upkeep. ChangedPlayer instead fills targetGroup with the head, spine, shoulder and upper-leg
 * bones of both fighters, and OnGameEnd later aims the virtual camera at the winner's bones.
 * ChangeCamera cycles the active entry of virtualCameras, and the static instance exposes the
 * first script to start.
 */
using System.Collections.Generic;
using UnityEngine;
using Cinemachine;

public class CameraScript : MonoBehaviour
{
    public Transform target,substitutionTarget;
    public float distance = 10f;
    public float height = 5f;
    public float heightDamping = 2f;
    public float rotationDamping = 3f;
    private bool isDead;
    /// <summary>
    /// Starts true so that, in Custom mode, LateUpdate keeps searching for the tagged player focus
    /// until it finds one.
    /// </summary>
    private bool nullTarget = true;
    /// <summary>
    /// Round-break countdown: it starts at 100 and drops by 15 per second in ROUND_BREAK. The
    /// camera stays on the enemy for about 6.7 seconds and then switches to ownPlayer.
    /// </summary>
    private float countTimer = 100;
    public enum CameraUsing
    {
        Custom,
        Cinemachine
    }
    public GameObject[] reservedCamera;
    GameObject[] childrenGO;
    int ii = 0;
    /// <summary>
    /// Starts at -1 so that the first ChangeCamera call, made from Start, selects index 0.
    /// </summary>
    int currentCamera = -1;
    /// <summary>
    /// The distance actually kept behind the target; smoothFollow eases it toward the requested
    /// distance instead of jumping.
    /// </summary>
    float currentDistance;
    public bool shouldTrack;
    /// <summary>
    /// Static, so every CameraScript shares it. When it is set before Start runs, the player focus
    /// becomes both target and ownPlayer.
    /// </summary>
    public static bool isGameStarted = false;
    public Transform enemyPlayer;
    public Transform ownPlayer;
    public Transform centralPath;
    public Transform movementFocus;
    public Transform chairFocus;
    public float defaultHeight;
    public float defaultDistance;
    public float heightInSub;
    public float distanceInSub;
    /// <summary>
    /// Text copy of LevelManager.cameraState, refreshed on each Custom-mode LateUpdate.
    /// </summary>
    public string cameraState;
    public static CameraScript instance;
    public CameraUsing useCamera;

    #region Using Cinemachine
    [Header("For Using Cinemachine")]
    public CinemachineVirtualCamera virtualCamera;
    public CinemachineTargetGroup targetGroup;
    public CinemachineTargetGroup beltFocusTarget;
    bool useBeltFocusCamera;
    [SerializeField]
    private GameObject[] virtualCameras;
    Transform playerSpine;
    Transform enemySpine;
    /// <summary>
    /// Each list holds six bones per fighter and is filled by ChangedPlayer. OnGameEnd reads the
    /// winner's list, so ChangedPlayer must run first or the belt group gets no targets.
    /// </summary>
    private List<Transform> playerBodyBones = new List<Transform>();
    private List<Transform> enemyBodyBones = new List<Transform>();
    private List<Transform> allCombinedBones = new List<Transform>();
    #endregion
    // Use this for initialization
    private float Distance;
    void Start()
    {
        // Only the first CameraScript to start registers itself; later ones leave instance
        // unchanged.
        if (instance == null)
        {
            instance = this;
        }
        defaultDistance = Vector3.Distance(LevelManager.instance.player.transform.position, LevelManager.instance.enemy.transform.position);

        // When chairs are allowed and none was assigned, the first child of the PickUp-tagged
        // object becomes the chair focus.
        if (chairFocus == null && PickupItemsContainer.instance.isChairAllowed)
        {
            chairFocus = GameObject.FindGameObjectWithTag("PickUp").transform.GetChild(0);
        }
        if (isGameStarted)
        {
            target = GameObject.FindGameObjectWithTag("PlayerCamerFocus").transform;
            ownPlayer = target;
        }
        reservedCamera = GameObject.FindGameObjectsWithTag("PlayerCamerFocus");
        // Replaces the player-to-enemy measurement taken above with the inspector distance. The
        // OWN_FOCUS and ENEMY_FOCUS cases shrink distance and height back toward these starting
        // values.
        defaultDistance = this.distance;
        defaultHeight = this.height;

        // Activates index 0 of virtualCameras.
        ChangeCamera();
    }
    /// <summary>
    /// Depth-first search by object name that checks a node before its children and returns the
    /// first match. It returns null when nothing in the subtree matches.
    /// </summary>
    private Transform SearchHierarchyForBone(Transform current, string name)
    {
        if (current.name == name)
        {

            return current;
        }

        for (int i = 0; i < current.childCount; ++i)
        {
            Transform found = SearchHierarchyForBone(current.GetChild(i), name);
            if (found != null)
            {
                return found;
            }
        }

        return null;
    }
    /// <summary>
    /// Rebuilds the Cinemachine target group first. In Custom mode it then re-reads the tagged
    /// player and enemy focus transforms and snaps movementFocus to the player's pose, which
    /// Movement_Focus later follows.
    /// </summary>
    public void GetPlayerAndEnemy()
    {
        ChangedPlayer();
        if (useCamera == CameraUsing.Cinemachine) return;

        if (GameObject.FindGameObjectWithTag("PlayerCamerFocus"))
        {
            target = GameObject.FindGameObjectWithTag("PlayerCamerFocus").transform;
            nullTarget = false;

            movementFocus.position = target.position;
            movementFocus.rotation = target.rotation;
        }
        if (GameObject.FindGameObjectWithTag("EnemyCameraFocus"))
            enemyPlayer = GameObject.FindGameObjectWithTag("EnemyCameraFocus").transform;
    }
    public void ChangedPlayer()
    {
        // Does nothing in Custom mode. All three lists are cleared first, so repeated calls
        // rebuild them instead of appending; tutorial mode makes such a call every frame.
        if (useCamera == CameraUsing.Cinemachine)
        {
            playerBodyBones.Clear();
            enemyBodyBones.Clear();
            allCombinedBones.Clear();

            #region Attaching Player Bones
            // Head
            playerBodyBones.Add(playerAnimation.Share.animator.GetBoneTransform(HumanBodyBones.Head));
            // Spine
            playerBodyBones.Add(playerAnimation.Share.animator.GetBoneTransform(HumanBodyBones.Spine));
            // Shoulders
            playerBodyBones.Add(playerAnimation.Share.animator.GetBoneTransform(HumanBodyBones.RightShoulder));
            playerBodyBones.Add(playerAnimation.Share.animator.GetBoneTransform(HumanBodyBones.LeftShoulder));
            // Upper Legs
            playerBodyBones.Add(playerAnimation.Share.animator.GetBoneTransform(HumanBodyBones.RightUpperLeg));
            playerBodyBones.Add(playerAnimation.Share.animator.GetBoneTransform(HumanBodyBones.LeftUpperLeg));
            #endregion

            #region Attaching Enemy Bones
            // Head
            enemyBodyBones.Add(AiAnimation.Share.animator.GetBoneTransform(HumanBodyBones.Head));
            // Spine
            enemyBodyBones.Add(AiAnimation.Share.animator.GetBoneTransform(HumanBodyBones.Spine));
            // Shoulders
            enemyBodyBones.Add(AiAnimation.Share.animator.GetBoneTransform(HumanBodyBones.RightShoulder));
            enemyBodyBones.Add(AiAnimation.Share.animator.GetBoneTransform(HumanBodyBones.LeftShoulder));
            // Upper Legs
            enemyBodyBones.Add(AiAnimation.Share.animator.GetBoneTransform(HumanBodyBones.RightUpperLeg));
            enemyBodyBones.Add(AiAnimation.Share.animator.GetBoneTransform(HumanBodyBones.LeftUpperLeg));
            #endregion

            #region Combined Bone
            // Interleaves player and enemy bones, one pair per bone, so six pairs give twelve
            // entries. It indexes enemyBodyBones by the player list's count, which works because
            // both lists get the same six bones.
            for (int i = 0; i < playerBodyBones.Count; i++)
            {
                allCombinedBones.Add(playerBodyBones[i]);
                allCombinedBones.Add(enemyBodyBones[i]);
            }
            // A fresh array replaces the old targets and every bone gets weight 1, so the group
            // frames both bodies evenly.
            targetGroup.m_Targets = new CinemachineTargetGroup.Target[allCombinedBones.Count];

            for (int i = 0; i < targetGroup.m_Targets.Length; i++)
            {
                targetGroup.m_Targets[i].target = allCombinedBones[i];
                targetGroup.m_Targets[i].weight = 1;
            }
            #endregion
        }
    }

    /// <summary>
    /// Fills beltFocusTarget with the winner's six bones and points the virtual camera's Follow and
    /// LookAt at it. Any winner value other than PLAYER selects the enemy's bones.
    /// </summary>
    public void OnGameEnd()
    {
        if (PrefabsContainer.instance.gameConstants.winner == ManagerConstants.Winner.PLAYER)
        {
            beltFocusTarget.m_Targets = new CinemachineTargetGroup.Target[playerBodyBones.Count];
            for (int i = 0; i < beltFocusTarget.m_Targets.Length; i++)
            {
                beltFocusTarget.m_Targets[i].target = playerBodyBones[i];
                beltFocusTarget.m_Targets[i].weight = 1;
            }
        }
      else
        {
            beltFocusTarget.m_Targets = new CinemachineTargetGroup.Target[enemyBodyBones.Count];
            for (int i = 0; i < beltFocusTarget.m_Targets.Length; i++)
            {
                beltFocusTarget.m_Targets[i].target = enemyBodyBones[i];
                beltFocusTarget.m_Targets[i].weight = 1;
            }
        }
        virtualCamera.Follow = virtualCamera.LookAt = beltFocusTarget.transform;
        useBeltFocusCamera = true;
    }
    public void AssignGameobject(Transform obj)
    {
        chairFocus = obj;
    }
    /// <summary>
    /// Each frame first refreshes targets, then resolves the camera state, then moves the camera.
    /// Running in LateUpdate places the camera after the frame's Update calls.
    /// </summary>
    void LateUpdate()
    {
        if (nullTarget && useCamera == CameraUsing.Custom)
        {
            if (GameObject.FindGameObjectWithTag("PlayerCamerFocus"))
            {
                target = GameObject.FindGameObjectWithTag("PlayerCamerFocus").transform;
                nullTarget = false;
            }
        }
        // While a substitution is active or being triggered, substitutionTarget replaces target
        // and the focus refresh checks below are skipped.
        if (PrefabsContainer.instance.gameConstants.isSubsituted || (ActionSwipeListener.instance && ActionSwipeListener.instance.isSubstitutionTriggered))
        {
            target = substitutionTarget;
        }
        else
        {
            if (useCamera == CameraUsing.Custom && GameObject.FindGameObjectWithTag("PlayerCamerFocus"))
            {
                target = GameObject.FindGameObjectWithTag("PlayerCamerFocus").transform;
            }

            if (PrefabsContainer.instance.gameConstants.mode == GameConstants.GameMode.TUTORIAL)
            {
                GetPlayerAndEnemy();
            }
            if (isGameStarted )
            {
                // && binds tighter than ||, so a missing enemyPlayer triggers a refresh in either
                // mode, while a missing target does so only in Custom mode.
                if (useCamera == CameraUsing.Custom && target == null || enemyPlayer == null)
                {
                    GetPlayerAndEnemy();
                }
                // Grouped the same way: a target without the PlayerCamerFocus tag (Custom only),
                // or an enemyPlayer without EnemyCameraFocus, forces a refresh.
                if (useCamera == CameraUsing.Custom && target && target.gameObject.tag != "PlayerCamerFocus" || enemyPlayer && enemyPlayer.gameObject.tag != "EnemyCameraFocus")
                {
                    GetPlayerAndEnemy();
                }
                if (useCamera == CameraUsing.Custom && target)
                {
                    // Also refreshes when the target's root object is no longer active in the
                    // hierarchy.
                    if (!target.root.gameObject.activeInHierarchy || target.root.gameObject == null)
                    {
                        GetPlayerAndEnemy();
                    }
                }
               
            }
        }
        if (useCamera == CameraUsing.Cinemachine) return;

        // These assignments run in order, so later ones win. Substitution picks own or enemy
        // focus, a weapon-capable enemy overrides that with ENEMY_FOCUS, and chair or weapon focus
        // overrides all of them with Chair_Focus.
        if (PrefabsContainer.instance.gameConstants.substitueInProgress)
        {
            LevelManager.cameraState = LevelManager.GameCameraState.OWN_FOCUS;
            
        }
        else if (PrefabsContainer.instance.gameConstants.enemyInSubstitute)
        {
            LevelManager.cameraState = LevelManager.GameCameraState.ENEMY_FOCUS;
            
        }
        
        if (PrefabsContainer.instance.gameConstants.enemyCanAttackWithWeapon)
        {
            LevelManager.cameraState = LevelManager.GameCameraState.ENEMY_FOCUS;
        }
        if (ChairController._instance.focusWeapon || AiWeaponController._instance.focusWeapon)
        {
            LevelManager.cameraState = LevelManager.GameCameraState.Chair_Focus;
        }
        cameraState = LevelManager.cameraState.ToString();
        switch (LevelManager.cameraState)
        {

            // PLAYING only converts to OWN_FOCUS; the camera does not move this frame and starts
            // following on the next one.
            case LevelManager.GameCameraState.PLAYING:
                LevelManager.cameraState = LevelManager.GameCameraState.OWN_FOCUS;
                break;
            ////Manage Heights for LevelManager.GameCameraState.OWN_FOCUS and ENEMY
            case LevelManager.GameCameraState.OWN_FOCUS:
                // During a substitution, distance and height climb by 1 per frame toward
                // distanceInSub and heightInSub; otherwise they fall by 1 per frame toward the
                // defaults. For example, distance 10 with distanceInSub 13 reaches 13 after three
                // frames. Because the steps are whole units, a value can pass its limit by less
                // than 1 and stay there.
                if (PrefabsContainer.instance.gameConstants.enemyInSubstitute || PrefabsContainer.instance.gameConstants.substitueInProgress)
                {
                    if (distance < distanceInSub) distance += 1;
                    if (height < heightInSub) height += 1;
                    smoothFollow(target, distance, height, heightDamping, rotationDamping); 
                }
                else
                {
                    if (distance > defaultDistance) distance -= 1;
                    if (height > defaultHeight) height -= 1;
                    smoothFollow(target, distance, height, heightDamping, rotationDamping);
                }
              
                break;
            case LevelManager.GameCameraState.ENEMY_FOCUS:

                // Looks up the enemy focus by tag when none is held.
                if (enemyPlayer == null)
                    enemyPlayer = GameObject.FindGameObjectWithTag("EnemyCameraFocus").transform;

                if (PrefabsContainer.instance.gameConstants.enemyInSubstitute || PrefabsContainer.instance.gameConstants.substitueInProgress)
                {
                    if (distance < distanceInSub) distance += 1;
                    if (height < heightInSub) height += 1;
                    smoothFollow(enemyPlayer, distance, height, heightDamping, rotationDamping);
                }
                else
                {
                    if (distance > defaultDistance) distance -= 1;
                    if (height > defaultHeight) height -= 1;
                    smoothFollow(enemyPlayer, distance, height, heightDamping, rotationDamping);
                }
                break;
            // FAR_FOCUS and NEAR_FOCUS track centralPath at fixed distances of 6.5 and 5 and keep
            // the current height.
            case LevelManager.GameCameraState.FAR_FOCUS:
                smoothFollow(centralPath, 6.5f, height, heightDamping, rotationDamping);

                break;
            case LevelManager.GameCameraState.NEAR_FOCUS:

                smoothFollow(centralPath, 5, height, heightDamping, rotationDamping);
                break;
            ////Movement Focus Comes When Player Power One Is Substitued
            case LevelManager.GameCameraState.Movement_Focus:
                smoothFollow(movementFocus, 5, height, heightDamping, rotationDamping);
                break;
            
            ////Chair Focus Comes When We Pick Chair
            case LevelManager.GameCameraState.Chair_Focus:
                smoothFollow(chairFocus, 5, height, heightDamping, rotationDamping);
                break;
            ////Round Break Camera
            case LevelManager.GameCameraState.ROUND_BREAK:
                // While the countdown runs, the camera watches the enemy 1.1 higher and 0.58
                // closer than the current settings, then uses the same offsets on ownPlayer.
                if (countTimer > 0)
                {
                    if (enemyPlayer == null)
                        enemyPlayer = GameObject.FindGameObjectWithTag("EnemyCameraFocus").transform;
                    smoothFollow(enemyPlayer, distance - .58f, height + 1.1f, heightDamping, rotationDamping);
                    countTimer = countTimer - 15 * Time.deltaTime;
                }

                else
                {
                   
                    smoothFollow(ownPlayer, distance - .58f, height + 1.1f, heightDamping, rotationDamping);
                }
                break;
            ////Death Focus If Our Own Player Is Dead
            case LevelManager.GameCameraState.OWN_DEATH:

                smoothFollow(target, distance, height, heightDamping, rotationDamping);
                // Slows game time by 0.5 per scaled second. Time.deltaTime shrinks along with
                // timeScale, so the slowdown itself decelerates. At 0.1 or below, time returns to
                // 1 and the camera switches to the enemy.
                if (Time.timeScale > 0.1f)
                {
                    Time.timeScale -= 0.5f * Time.deltaTime;
                }
                else
                {
                    Time.timeScale = 1;
                    LevelManager.cameraState = LevelManager.GameCameraState.ENEMY_FOCUS;
                    enableTweenerOnTargets();
                }
                break;
            ////Death Focus If Enemy Player Is Dead
            case LevelManager.GameCameraState.ENEMY_DEATH:
                if (enemyPlayer == null)
                    enemyPlayer = GameObject.FindGameObjectWithTag("EnemyCameraFocus").transform;

                // Follows the enemy at distance 4 with the same slow-motion ramp. At 0.1, time
                // resets and the camera returns to OWN_FOCUS; enableTweenerOnTargets runs on every
                // frame of this state.
                smoothFollow(enemyPlayer, 4, height, heightDamping, rotationDamping);
                if (Time.timeScale > 0.1f)
                {
                    Time.timeScale -= 0.5f * Time.deltaTime;
                }
                else
                {
                    Time.timeScale = 1;
                    LevelManager.cameraState = LevelManager.GameCameraState.OWN_FOCUS;
                }
                enableTweenerOnTargets();
                break;
                
        }


    }

    /// <summary>
    /// Orbits this transform around the target's up axis at 100 degrees per second and logs an
    /// error on each call.
    /// </summary>
    void rotateAround(Transform target, float distance, float height, float heightDamping, float rotationDamping)
    {
        Debug.LogError("coming..");

        transform.RotateAround(target.position, target.up, 100 * Time.deltaTime);
    }
    /// <summary>
    /// Orbit-style follow: the yaw and height are damped towards the target, the camera sits
    /// currentDistance metres behind it, and it then looks at the target.
    /// </summary>
    void smoothFollow(Transform target, float distance, float height, float heightDamping, float rotationDamping)
    {
        // Early out if we don't have a target

        if (target == null || enemyPlayer == null)
        {
            // Once the game has started, both target and enemyPlayer are required, so one refresh
            // is tried and the frame is skipped if either is still missing. Before the start, only
            // target is required.
            if (isGameStarted)
            {
                GetPlayerAndEnemy();
                if (target == null || enemyPlayer == null)
                {
                    return;
                }
            }
            else if (target == null)
            {
                return;
            }
        }

        // Calculate the current rotation angles
        float wantedRotationAngle = target.eulerAngles.y;
        // Only the target's yaw is followed, and the wanted height is its world y plus the height
        // offset.
        float wantedHeight = target.position.y + height;

        // Lerp factors are the damping times deltaTime, so larger damping closes more of the gap
        // each frame. At 60 fps, rotationDamping 3 covers about 5% of the remaining angle per
        // frame.
        float currentRotationAngle = transform.eulerAngles.y;
        float currentHeight = transform.position.y;

        // Damp the rotation around the y-axis
        currentRotationAngle = Mathf.LerpAngle(currentRotationAngle, wantedRotationAngle, rotationDamping * Time.deltaTime);

        // Damp the height
        currentHeight = Mathf.Lerp(currentHeight, wantedHeight, heightDamping * Time.deltaTime);

        // Convert the angle into a rotation
        var currentRotation = Quaternion.Euler(0, currentRotationAngle, 0);
        // Set the position of the camera on the x-z plane to:
        // distance meters behind the target
        transform.position = target.position;
        // currentDistance eases in at 5 units/s and out at 2 units/s, and snaps to distance within a 0.5
        // band; for example, from 0 to 5 takes about 1 second.
        if (currentDistance < distance)
        {
            currentDistance += Time.deltaTime * 5f;
        }
        else if (currentDistance > distance + .5f)
        {
            currentDistance -= Time.deltaTime * 2f;
        }
        else
        {
            currentDistance = distance;
        }
        // Steps back along the damped yaw's forward direction, placing the camera behind the
        // target. The next line replaces the height, so only x and z from this step remain.
        transform.position -= currentRotation * Vector3.forward * currentDistance;

        // Set the height of the camera
        transform.position = new Vector3(transform.position.x, currentHeight, transform.position.z);

        // Always look at the target
        transform.LookAt(target, Vector3.up);
    }
    /// <summary>
    /// In Custom mode it sets isDead once; in Cinemachine mode it returns without changes.
    /// </summary>
    public void enableTweenerOnTargets()
    {
        if (useCamera == CameraUsing.Cinemachine) return;

        if (!isDead)
        {
            isDead = true;
        }
    }

    /// <summary>
    /// Moves to the next virtual camera, wrapping at the end, and enables only that one; with three
    /// cameras, calls give 0, 1, 2, 0. virtualCameras needs at least one entry, or the modulo
    /// throws.
    /// </summary>
    public void ChangeCamera()
    {
        
        currentCamera++;
        currentCamera = currentCamera % virtualCameras.Length;
        for (int i = 0; i < virtualCameras.Length; i++)
        {
            if (i == currentCamera)
            {
                virtualCameras[i].SetActive(true);
            }
            else
            {
                virtualCameras[i].SetActive(false);
            }
        }
    }
}
