/*
 * Lets the player pick up a nearby item, carry it at a grip point, and then throw or drop it; once
 * a fighter is dead, the item picked up is handled as a ladder instead. Trigger and collision
 * callbacks record the candidate in tempCollided_GO and raise canAttackWithWeapon in the shared
 * game constants. AttackChairButtonCalled then turns that candidate into pickupChair and schedules
 * it onto chairGrip. Throwing runs as a timed Invoke chain: ThrowChair_sec, ThrowChair,
 * SetChair_OnGround, TriggerOn. DropChair reuses the rigidbody and collider cached at pickup, and
 * Update keeps a released item inside the x/y/z box.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ChairController : MonoBehaviour {

    /// <summary>
    /// The transform that a carried item or ladder is parented to; setHandsForChair can refresh it
    /// by looking up the ChairGrip tag.
    /// </summary>
    public GameObject chairGrip;
    /// <summary>
    /// The Inspector value is read once in Start for its mass and then cleared; after that this
    /// holds the item currently or last picked up.
    /// </summary>
    public GameObject pickupChair;

    public GameObject ladder;
    private GameObject itemsContainer;

    /// <summary>
    /// Enabled only while isChairIdle, so new candidates are detected only when nothing is being
    /// carried.
    /// </summary>
    public BoxCollider colliderThis;
    /// <summary>
    /// Tables are thrown with forceToThrow plus forceForHeavyObjects (8000 + 2500 = 10500); any
    /// other item gets 8000.
    /// </summary>
    public float forceToThrow = 8000;
    public float forceForHeavyObjects = 2500;

    public float force;
    /// <summary>
    /// The y value TurnGravity writes into a dropped item's position.
    /// </summary>
    private float yPositioin = 0.4f;
    /// <summary>
    /// False from AttackChairButtonCalled until SetChair_OnGround or DropChair sets it back to
    /// true.
    /// </summary>
    public bool isChairIdle = true;
    public bool weaponAttackCompleted;

    private float originalMass;
    /// <summary>
    /// The item in reach that a pickup will take; AttackChairButtonCalled needs it to be non-null.
    /// </summary>
    public GameObject tempCollided_GO; 
    /// <summary>
    /// DecreaseCollider divides by this and IncreaseCollider multiplies by it, so one call of each
    /// restores the size.
    /// </summary>
    private float divisionValue = 3;

    /// <summary>
    /// Cached at pickup and reused by DropChair and SetChair_OnGround.
    /// </summary>
    private Rigidbody p_rbody;
    private BoxCollider p_collider;

    /// <summary>
    /// True from ThrowChair until SetChair_OnGround; while it is set, Update does not pin the item
    /// to the grip, so it can fly.
    /// </summary>
    public bool focusWeapon;
    private bool tem_Focus;

    public CharacterController c_Controller;
    public static ChairController _instance;

    private Vector3 onGround;
    public Vector2 x_MinMax;
    public Vector2 y_MinMax;
    public Vector2 z_MinMax;

    /// <summary>
    /// The x/y/z_MinMax ranges are the box a held weapon is clamped into, e.g. x stays within -5.6 to 5.8.
    /// </summary>
    public ChairController()
    {
        onGround = Vector3.zero;
        x_MinMax = new Vector2(-5.6f, 5.8f);
        y_MinMax = new Vector2(0.1f, 4);
        z_MinMax = new Vector2(-3.8f, 4.22f);
    }

    /// <summary>
    /// The first instance to wake keeps _instance; later ones leave it unchanged.
    /// </summary>
    private void Awake()
    {
        if(_instance == null)
        {
            _instance = this;
        }
    }

    // Use this for initialization
    void Start () {
        // Clears all four weapon flags so that a new scene starts with nothing held.
        PrefabsContainer.instance.gameConstants.canAttackWithWeapon = PrefabsContainer.instance.gameConstants.weaponEnabled = PrefabsContainer.instance.gameConstants.attackingWithWeapon = PrefabsContainer.instance.gameConstants.isWeaponTable = false;
        colliderThis = GetComponent<BoxCollider>();

        c_Controller = LevelManager.instance.player.GetComponent<CharacterController>();
        // pickupChair must be assigned with a Rigidbody when the scene loads; it is read once and
        // then cleared, so that nothing counts as held.
        originalMass = pickupChair.GetComponent<Rigidbody>().mass;
        pickupChair = null;
    }

    // Update is called once per frame
    void Update() {
        // While idle, the collider is on so that triggers find candidates, and a released item is
        // clamped into the box every frame unless a fighter is dead; for example, x = 7 becomes
        // 5.8.
        if (isChairIdle)
        {
            colliderThis.enabled = true;
            if(pickupChair!=null)
            {
                if(playerCombat.currentState != playerCombat.myPlayerState.death && AiScript.currentState != AiScript.EnemyState.death)
                pickupChair.transform.position = new Vector3(Mathf.Clamp(pickupChair.transform.position.x, x_MinMax.x, x_MinMax.y), Mathf.Clamp(pickupChair.transform.position.y, y_MinMax.x, y_MinMax.y), Mathf.Clamp(pickupChair.transform.position.z, z_MinMax.x, z_MinMax.y));
            }
        }
        else
        {
            colliderThis.enabled = false;
        }

        // While an item is carried and not thrown, it is re-pinned to zero local offset and
        // rotation under the grip once the PickUp animation flag is off.
        if (!focusWeapon)
        {
            if (!playerAnimation.Share.animator.GetBool("PickUp"))
            {
                if (!isChairIdle && pickupChair != null)
                {
                        pickupChair.transform.localPosition = Vector3.zero;
                        pickupChair.transform.localEulerAngles = Vector3.zero;
                }
            }
        }


        if(playerCombat.currentState == playerCombat.myPlayerState.death || AiScript.currentState == AiScript.EnemyState.death)
        {
            if (ladder)
            {
                if (!ladder.GetComponent<Rigidbody>().isKinematic)
                {
                    Debug.Log("Is Kinematic = "+ladder.GetComponent<Rigidbody>().isKinematic);
                }
            }

        }



    }

    /// <summary>
    /// Forgets the item without changing its parent or physics.
    /// </summary>
    public void ReleaseChair()
    {
        pickupChair = null;
    }

    /// <summary>
    /// If no active object has the tag, chairGrip keeps its previous value.
    /// </summary>
    public void setHandsForChair()
    {
        if (GameObject.FindGameObjectWithTag("ChairGrip"))
        {
            chairGrip = GameObject.FindGameObjectWithTag("ChairGrip");
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        // Reaching StairStart while carrying a ladder starts the drop-and-climb sequence.
        if (other.tag == "StairStart" && PrefabsContainer.instance.gameConstants.pickedLadder)
        {
            StartCoroutine(DropLadder());
        }

        if (other.tag == "PickUp")
        {
            // Items touched while the pickup animation runs are ignored. If a fighter is dead, the
            // item is frozen, its collider is turned off, and it is carried as the ladder;
            // otherwise it becomes the attack candidate.
            if (!playerAnimation.Share.animator.GetBool("PickUp"))
            {
                if (playerCombat.currentState == playerCombat.myPlayerState.death || AiScript.currentState == AiScript.EnemyState.death)
                {
                    PrefabsContainer.instance.gameConstants.pickedLadder = true;
                    ladder = other.gameObject;
                    ladder.GetComponent<BoxCollider>().enabled = false;
                    ladder.GetComponent<Rigidbody>().useGravity = false;
                    ladder.GetComponent<Rigidbody>().isKinematic = true;
                    AssignPositionForLadder();
                }
                else
                {
                    if(PrefabsContainer.instance.gameConstants.mode == GameConstants.GameMode.TUTORIAL)
                    {
                        GameObject.FindGameObjectWithTag("TutorialManager").GetComponent<TutorialMenuManager>().StartAttackWeapon();
                    }

                    // An item whose name contains "Ta" sets isWeaponTable.
                    if (other.gameObject.name.Contains("Ta"))
                    {
                        PrefabsContainer.instance.gameConstants.isWeaponTable = true;
                    }
                    else
                    {
                        PrefabsContainer.instance.gameConstants.isWeaponTable = false;
                    }

                    tempCollided_GO = other.gameObject;
                    PrefabsContainer.instance.gameConstants.canAttackWithWeapon = true;
                }
            }

        }

        // Resets the player's local position to (0, 0.1, 0) on enter, stay and exit; the first
        // assignment is overwritten at once.
        if(other.tag == "RingDrop")
        {
            LevelManager.instance.player.transform.localPosition = Vector3.zero;
            LevelManager.instance.player.transform.localPosition = new Vector3(0, 0.1f, 0);
        }
    }

    private void OnTriggerExit(Collider other)
    {

        if (other.tag == "PickUp")
        {
            // The candidate is cleared only when no pickup animation is running, so an item being
            // picked up is kept.
            if(!playerAnimation.Share.animator.GetBool("PickUp"))
            {
                tempCollided_GO = null;
                PrefabsContainer.instance.gameConstants.canAttackWithWeapon = false;
                PrefabsContainer.instance.gameConstants.isWeaponTable = false;
            }

        }

        if (other.tag == "RingDrop")
        {
            LevelManager.instance.player.transform.localPosition = Vector3.zero;
            LevelManager.instance.player.transform.localPosition = new Vector3(0, 0.1f, 0);
        }

    }


    private void OnTriggerStay(Collider other)
    {
        if(other.tag == "RingDrop")
        {
            LevelManager.instance.player.transform.localPosition = Vector3.zero;
            LevelManager.instance.player.transform.localPosition = new Vector3(0, 0.1f, 0);
        }
    }

    private void OnCollisionEnter(Collision other)
    {
        if (other.gameObject.tag == "PickUp")
        {

            // Unlike the trigger path, this path leaves isWeaponTable unchanged.
            if (!playerAnimation.Share.animator.GetBool("PickUp"))
            {
                tempCollided_GO = other.gameObject;
                PrefabsContainer.instance.gameConstants.canAttackWithWeapon = true;
            }

        }

    }

    private void OnCollisionExit(Collision other)
    {
        if (other.gameObject.tag == "PickUp")
        {
            if (!playerAnimation.Share.animator.GetBool("PickUp"))
            {
                tempCollided_GO = null;
                PrefabsContainer.instance.gameConstants.canAttackWithWeapon = false;
            }

        }
    }

    void AssignPositionForLadder()
    {
        // Requires chairGrip to be set; the ladder then sits at zero offset and rotation under the
        // grip.
        ladder.transform.parent = chairGrip.transform;


        ladder.transform.localPosition = Vector3.zero;
        ladder.transform.localEulerAngles = Vector3.zero;
    }

    IEnumerator DropLadder()
    {
        // Shows the level's placed ladder and turns it toward the player at the ladder's own
        // height, so it does not tilt. It hides the carried ladder and moves the player to
        // afterDeath, then starts the climb after two one-second waits.
        LevelManager.instance.ladder.SetActive(true);
        Vector3 pos = new Vector3(LevelManager.instance.player.transform.position.x, LevelManager.instance.ladder.transform.position.y, LevelManager.instance.player.transform.position.z);
        LevelManager.instance.ladder.transform.LookAt(pos);
        ladder.SetActive(false);
        playerCombat.currentState = playerCombat.myPlayerState.afterDeath;
        playerMovement._instance.lookatLadder = true;
        yield return new WaitForSeconds(1f);

        yield return new WaitForSeconds(1f);

        playerMovement._instance.moveUp = true;
        playerAnimation.Share.playAnimation(playerAnimation.ANIMATIONS.CLIMB);
        // The briefcase's trigger is off until a climb starts.
        TitleRewardController.instance.EnableCollider();

    }

    /// <summary>
    /// Depth-first: it sets the layer on obj and then on every descendant; a null obj does nothing.
    /// </summary>
    void SetLayerRecursively(GameObject obj, int newLayer)
    {
        if (null == obj)
        {
            return;
        }

        obj.layer = newLayer;

        foreach (Transform child in obj.transform)
        {
            if (null == child)
            {
                continue;
            }
            SetLayerRecursively(child.gameObject, newLayer);
        }
    }

    void ChangeLayerOfWeapon()
    {
        // Puts the item tree and the enemy on layer 13; ChangeLayerOfWeapon_Default moves both
        // back to layer 9.
        SetLayerRecursively(pickupChair, 13);
        LevelManager.instance.enemy.layer = 13;
    }

    void ChangeLayerOfWeapon_Default()
    {
        SetLayerRecursively(pickupChair, 9);
        LevelManager.instance.enemy.layer = 9;
    }
    /// <summary>
    /// tempCollided_GO must be set and have a child, which becomes the camera target, plus a
    /// Rigidbody and a BoxCollider. The item is parented after 0.5 s and the PickUp flag clears
    /// after 1 s.
    /// </summary>
    public void AttackChairButtonCalled()
    {
        
        Invoke("AssignPosition", 0.5f);
        AiWeaponController._instance.ReleaseChair();
        CameraScript.instance.AssignGameobject(tempCollided_GO.transform.GetChild(0));
        PrefabsContainer.instance.gameConstants.weaponEnabled = true;
        pickupChair = tempCollided_GO;
        p_rbody = pickupChair.GetComponent<Rigidbody>();
        p_collider = pickupChair.GetComponent<BoxCollider>();
        // Kinematic, so physics does not pull the item away while it is carried.
        p_rbody.isKinematic = true;
        // An opponent closer than 2.4 units is sent the JumpBack trigger.
        if(playerMovement._instance.distanceFromEnemy < 2.4f)
        {
            AiAnimation.Share.animator.SetTrigger("JumpBack");
        }
        Invoke("StopPickUp_Anim", 1f);
        isChairIdle = false;
        playerAnimation.Share.animator.SetBool("PickUp", true);
        playerAnimation.Share.animator.SetBool("Weapon", true);
    }

    void AssignPosition()
    {
        // If the grip is missing, the grip is searched for by tag and this retries once; with no
        // active ChairGrip the item is left where it is.
        if (pickupChair && chairGrip)
        {
            pickupChair.transform.parent = chairGrip.transform;
            pickupChair.transform.localPosition = Vector3.zero;
            pickupChair.transform.localEulerAngles = Vector3.zero;
        }
        else
        {
            setHandsForChair();
            if (pickupChair && chairGrip)
                AssignPosition();
        }
    }

    void DecreaseCollider()
    {
        // Example: a size of (3, 6, 3) becomes (1, 2, 1), and IncreaseCollider turns it back into
        // (3, 6, 3).
        BoxCollider boxCollider = pickupChair.GetComponent<BoxCollider>();
        boxCollider.size = new Vector3(boxCollider.size.x / divisionValue, boxCollider.size.y / divisionValue, boxCollider.size.z / divisionValue);
    }

    void IncreaseCollider()
    {
        BoxCollider boxCollider = pickupChair.GetComponent<BoxCollider>();
        boxCollider.size = new Vector3(boxCollider.size.x * divisionValue, boxCollider.size.y * divisionValue, boxCollider.size.z * divisionValue);
    }

    void StopPickUp_Anim()
    {
        playerAnimation.Share.animator.SetBool("PickUp", false);
    }

    public void ThrowChair_sec()
    {
        // Disables the character controller and clears the candidate at once; the throw itself
        // follows 0.25 s later.
        c_Controller.enabled = false;
        tempCollided_GO = null;
        PrefabsContainer.instance.gameConstants.canAttackWithWeapon = false;
        Invoke("ThrowChair", 0.25f);
    }
    public void ThrowChair()
    {
        focusWeapon = true;
        ChangeLayerOfWeapon_Default();
        Debug.Log("Throw Chair method is called");
        p_rbody = pickupChair.GetComponent<Rigidbody>();
        p_collider = pickupChair.transform.GetComponent<BoxCollider>();
        // Only names containing "Table" get the heavier force here, which is a stricter test than
        // the "Ta" check used for isWeaponTable.
        if (pickupChair.name.Contains("Table"))
        {
            force = forceToThrow + forceForHeavyObjects;
        }
        else
        {
            force = forceToThrow;
        }
        pickupChair.GetComponent<PickItemManager>().StartClamping();
        // Unparents the item so that it moves on its own; the trigger and kinematic flags are then
        // cleared so it collides physically.
        pickupChair.transform.parent = null;
        // The item is aimed at the opponent and pushed along its own forward direction.
        pickupChair.transform.LookAt(GameObject.FindGameObjectWithTag("OponentTeam").transform);
        p_rbody.useGravity = true;
        p_collider.isTrigger = false;
        p_rbody.isKinematic = false;
        // A single call with the default force mode, so the resulting speed depends on the item's
        // mass.
        p_rbody.AddForce(pickupChair.transform.forward * force);
        PrefabsContainer.instance.gameConstants.attackingWithWeapon = false;
        playerAnimation.Share.animator.SetBool("PickUp", false);
        playerAnimation.Share.animator.SetBool("Weapon", false);
        // The controller returns 1 s after ThrowChair (1.25 s after ThrowChair_sec), and the item
        // is set idle at 2.3 s.
        Invoke("TurnControllerOn", 1f);
        Invoke("SetChair_OnGround", 2.3f);
    }

    void TurnControllerOn()
    {
        c_Controller.enabled = true;
    }

    void SetChair_OnGround()

    {
        // Ends the weapon focus and marks the item idle, so from then on Update clamps it instead
        // of pinning it to the grip.
        focusWeapon = false;
        LevelManager.EndWeaponFocus();
        PrefabsContainer.instance.gameConstants.weaponEnabled = false;
        p_collider.isTrigger = false;
        isChairIdle = true;
        Invoke("TriggerOn", 1.5f);
    }

    void TriggerOn()
    {
        isChairIdle = true;
    }

    void ChangeCameraFocus()
    {
        LevelManager.cameraState = LevelManager.GameCameraState.OWN_FOCUS;

    }


    public void DropChair()
    {
        // DropChair relies on p_rbody and p_collider cached by the pickup. The item leaves the
        // grip and is idle, so Update no longer snaps it back.
        pickupChair.transform.parent = null;
        isChairIdle = true;
        p_rbody.useGravity = true;
        p_collider.isTrigger = false;
        p_rbody.isKinematic = false;
        // TurnGravity follows after 1.5 s.
        Invoke("TurnGravity", 1.5f);
        PrefabsContainer.instance.gameConstants.weaponEnabled = false;
        PrefabsContainer.instance.gameConstants.attackingWithWeapon = false;
        playerAnimation.Share.animator.SetBool("PickUp", false);
        playerAnimation.Share.animator.SetBool("Weapon", false);
    }

    void TurnGravity()
    {
        // With no parent, the local position equals the world position, so this sets world y to
        // 0.4; TriggerOn runs 3 s later.
        pickupChair.transform.localPosition = new Vector3(pickupChair.transform.localPosition.x, yPositioin, pickupChair.transform.localPosition.z);
        Invoke("TriggerOn", 3);
    }
}
