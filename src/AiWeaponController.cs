/*
 * Lets the AI opponent pick up a scene item such as a chair or table, hold it at a tagged grip,
 * then throw it at the player or drop it before the item returns to idle. AttackChairButtonCalled
 * makes the item kinematic, sets the shared enemy weapon flags and animator bools, and 0.2 s later
 * AssignPosition parents it to the grip. ThrowChair_sec waits 0.27 s before ThrowChair detaches
 * the item, aims it at the player and pushes it. Timed Invoke calls then run SetChair_OnGround and
 * TriggerOn to mark the item idle again. Every frame, Update either clamps an idle item into the
 * arena box or pins a held item to the grip, and other classes reach this component through the
 * static _instance.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
public class AiWeaponController : MonoBehaviour
{
    public GameObject chairGrip;
    public GameObject pickupChair;
    GameObject itemsContainer;
    public CharacterController colliderThis;
    public bool inComboAttack = false;
    /// <summary>
    /// Base push for a throw. Items whose name contains "Table" get forceForHeavyObjects added, so
    /// with these defaults 8000 + 2500 = 10500.
    /// </summary>
    public float forceToThrow = 8000.0f, forceForHeavyObjects = 2500.0f;
    float force;
    Vector3 onGround = Vector3.zero;
    /// <summary>
    /// Local height that TurnGravity gives a dropped item inside the pickup items container.
    /// </summary>
    float yPositioin = 0.4f;
    /// <summary>
    /// True while no item is held. Only in this state does Update clamp the item to the bounds and
    /// force focusWeapon off.
    /// </summary>
    public bool isChairIdle = true;
    float originalMass;
    GameObject tempCollided_GO = null;
    /// <summary>
    /// Factor for DecreaseCollider and IncreaseCollider. One call of each restores the size up to
    /// float rounding, for example 0.9 → 0.3 → 0.9.
    /// </summary>
    float divisionValue = 3.0f;
    Rigidbody p_rbody;
    /// <summary>
    /// Each Vector2 holds (min, max) for one axis of the box that Update clamps an idle item into.
    /// </summary>
    public Vector2 x_MinMax = new Vector2(-5.6f, 5.8f);
    public Vector2 y_MinMax = new Vector2(0.1f, 4.0f);
    public Vector2 z_MinMax = new Vector2(-3.8f, 4.22f);
    BoxCollider p_collider;
    public bool focusWeapon = false;
    bool tem_Focus = false;
    public bool isSubstitutionTriggered = false;
    /// <summary>
    /// Only the first instance to wake is stored; later instances still run but cannot be reached
    /// through this field.
    /// </summary>
    public static AiWeaponController _instance;
    void Awake()
    {
        if (_instance == null)
        {
            _instance = this;
        }
    }
    void Start()
    {
        // Clears the four shared enemy weapon flags so play starts with the enemy unarmed.
        PrefabsContainer.instance.gameConstants.enemyCanAttackWithWeapon = PrefabsContainer.instance.gameConstants.enemyWeaponEnabled = PrefabsContainer.instance.gameConstants.enemyAttackingWithWeapon = PrefabsContainer.instance.gameConstants.enemyIsWeaponTable = false;
        colliderThis = GetComponent<CharacterController>();
        itemsContainer = PickupItemsContainer.instance.gameObject;
    }
    public void AssignToHand(GameObject target)
    {
        // Finds the grip by tag and then calls itself again once it is found; if no object carries
        // the tag, the item stays where it is.
        if (chairGrip == null)
        {
            // The first call only tests for a tagged object; the second call fetches it.
            if (GameObject.FindGameObjectWithTag("EnemyChairGrip"))
                chairGrip = GameObject.FindGameObjectWithTag("EnemyChairGrip");
            if (chairGrip != null)
                AssignToHand(target);
        }
        else
        {
            // Parenting and then zeroing the local pose snaps the item exactly onto the grip.
            target.transform.parent = chairGrip.transform;
            target.transform.localPosition = Vector3.zero;
            target.transform.localEulerAngles = Vector3.zero;
        }
    }
    void Update()
    {
        if (isChairIdle)
        {
            focusWeapon = false;
        }
        if (isChairIdle)
        {
            if (pickupChair != null)
            {
                // Clamps each axis separately, so an item at x = 7 is moved to x = 5.8 while y and
                // z keep their values when inside their bounds.
                pickupChair.transform.position = new Vector3(Mathf.Clamp(pickupChair.transform.position.x, x_MinMax.x, x_MinMax.y), Mathf.Clamp(pickupChair.transform.position.y, y_MinMax.x, y_MinMax.y), Mathf.Clamp(pickupChair.transform.position.z, z_MinMax.x, z_MinMax.y));
            }
        }
        else
        {
        }
        // While an item is held and is not in focus or being picked up, it is reset to the grip's
        // origin every frame.
        if (!focusWeapon && !playerAnimation.Share.animator.GetBool("PickUp") && !isChairIdle)
        {
            if (pickupChair != null)
            {
                pickupChair.transform.localPosition = Vector3.zero;
                pickupChair.transform.localEulerAngles = Vector3.zero;
            }

        }
    }
    public void Not_inComboAttack()
    {
        inComboAttack = false;
        // Gravity comes back for both characters if either of them still has life left.
        if (PrefabsContainer.instance.gameConstants.playerLife > 0.0f || PrefabsContainer.instance.gameConstants.enemyLife > 0.0f)
        {
            playerMovement._instance.gravity = true;
            AiMovement._instance.gravity = true;
        }
        EnableCollider();
    }
    public void InComboAttack()
    {
        playerMovement._instance.gravity = false;
        AiMovement._instance.gravity = false;

        DisableCollider();
    }
    public void EnableCollider()
    {
        // Layer 9 goes on this controller's object and on each non-null pickup item, except in
        // tutorial mode, where the items keep their layer.
        colliderThis.gameObject.layer = 9;
        for (int i = 0; i < LevelManager.instance.pickupItems.Length; i++)
        {
            if (PrefabsContainer.instance.gameConstants.mode != GameConstants.GameMode.TUTORIAL)
                if (LevelManager.instance )
                {
                    if(LevelManager.instance.pickupItems[i] != null)
                    LevelManager.instance.pickupItems[i].layer = 9;
                }
        }
    }
    public void DisableCollider()
    {
        // Layer 12 is set only on this controller's object; the pickup items are not changed.
        colliderThis.gameObject.layer = 12;
    }


    public void ReleaseChair()
    {
        // Only forgets the reference; the item stays parented and kinematic.
        pickupChair = null;
    }
    public void setHandsForChair()
    {
        if (GameObject.FindGameObjectWithTag("EnemyChairGrip"))
            chairGrip = GameObject.FindGameObjectWithTag("EnemyChairGrip");
    }
    public void AttackChairButtonCalled(GameObject weapon)
    {
        // The player's ChairController lets go first, so both controllers do not keep the same
        // item.
        ChairController._instance.ReleaseChair();

        tempCollided_GO = weapon;

        PrefabsContainer.instance.gameConstants.enemyCanAttackWithWeapon = true;
        // Attaching is deferred, so for 0.2 s the item stays kinematic wherever it was picked up.
        Invoke("AssignPosition", 0.2f);
        // The camera is given the item's first child, so the item needs at least one child.
        CameraScript.instance.AssignGameobject(tempCollided_GO.transform.GetChild(0));
        PrefabsContainer.instance.gameConstants.enemyWeaponEnabled = true;
        pickupChair = tempCollided_GO;
        p_rbody = pickupChair.GetComponent<Rigidbody>();
        p_collider = pickupChair.GetComponent<BoxCollider>();
        // Kinematic, so the item follows the grip instead of physics.
        p_rbody.isKinematic = true;
        // A player closer than 2.4 units jumps back from the pickup.
        if (playerMovement._instance.distanceFromEnemy < 2.4f)
        {
            playerAnimation.Share.animator.SetTrigger("JumpBack");
        }

        Invoke("StopPickUp_Anim", 0.6f);
        // Turns off clamping in Update and turns on the per-frame pin to the grip.
        isChairIdle = false;
        AiAnimation.Share.animator.SetBool("PickUp", true);
        AiAnimation.Share.animator.SetBool("Weapon", true);
    }
    void AssignPosition()
    {
        if (pickupChair && chairGrip)
        {
            pickupChair.transform.parent = chairGrip.transform;
            pickupChair.transform.localPosition = Vector3.zero;
            pickupChair.transform.localEulerAngles = Vector3.zero;
        }
        else
        {
            setHandsForChair();
            // Retries once after looking the grip up again; if either the item or the tagged grip
            // is still missing, the item is left where it is.
            if (pickupChair && chairGrip)
                AssignPosition();
        }
        if (PrefabsContainer.instance.gameConstants.enemyIsWeaponTable)
        {
        }
    }
    void DecreaseCollider()
    {
        BoxCollider temp_collider = pickupChair.GetComponent<BoxCollider>();
        temp_collider.size = new Vector3(temp_collider.size.x / divisionValue, temp_collider.size.y / divisionValue, temp_collider.size.z / divisionValue);
    }
    void IncreaseCollider()
    {
        BoxCollider temp_collider = pickupChair.GetComponent<BoxCollider>();
        temp_collider.size = new Vector3(temp_collider.size.x * divisionValue, temp_collider.size.y * divisionValue, temp_collider.size.z * divisionValue);
    }
    void StopPickUp_Anim()
    {
        // Runs 0.6 s after pickup and clears the PickUp bool on the player's animator.
        playerAnimation.Share.animator.SetBool("PickUp", false);
    }
    public void ThrowChair_sec()
    {
        // AttackSMB calls this once per attack state; the real throw follows 0.27 s later.
        tempCollided_GO = null;
        PrefabsContainer.instance.gameConstants.enemyCanAttackWithWeapon = false;
        Invoke("ThrowChair", 0.27f);
    }
    public void ThrowChair()
    {

        if (PrefabsContainer.instance.gameConstants.enemyAttackingWithWeapon)
        {
            // Set only when enemyAttackingWithWeapon is true. It stops Update's pin, which after
            // the unparenting below would otherwise move the item to the world origin, because its
            // local position is then its world position.
            focusWeapon = true;
        }
        p_rbody = pickupChair.GetComponent<Rigidbody>();
        p_collider = pickupChair.transform.GetComponent<BoxCollider>();


        // A case-sensitive substring test, so any name containing "Table" counts as a heavy item.
        if (pickupChair.name.Contains("Table"))
        {
            force = forceToThrow + forceForHeavyObjects;
        }
        else
        {
            force = forceToThrow;
        }
        pickupChair.GetComponent<PickItemManager>().StartClamping();
        pickupChair.transform.parent = null;
        // Turns the item toward the player, but the push below uses this AI's forward direction,
        // not the item's.
        pickupChair.transform.LookAt(LevelManager.instance.player.transform);
        p_rbody.useGravity = true;
        p_collider.isTrigger = false;
        p_rbody.isKinematic = false;
        // Uses the default ForceMode.Force, so the whole value acts through a single physics step.
        p_rbody.AddForce(transform.forward * force);
        // Lowers the item by 0.5 after the force is queued.
        pickupChair.transform.position = new Vector3(pickupChair.transform.position.x, pickupChair.transform.position.y - 0.5f, pickupChair.transform.position.z);
        PrefabsContainer.instance.gameConstants.enemyAttackingWithWeapon = false;
        PrefabsContainer.instance.gameConstants.enemyWeaponEnabled = false;

        AiAnimation.Share.animator.SetBool("PickUp", false);
        AiAnimation.Share.animator.SetBool("Weapon", false);
        // The idle reset follows 2.3 s later, and TriggerOn comes 1.5 s after that.
        Invoke("SetChair_OnGround", 2.3f);

    }
    void AskPlayerToGoBack()
    {
        AiMovement._instance.moveToOrigin = true;
        PrefabsContainer.instance.gameConstants.enemyGoingBack = true;
    }
    void SetChair_OnGround()
    {
        // Reactivates the object that holds this controller's CharacterController.
        colliderThis.gameObject.SetActive(true);
        focusWeapon = false;
        LevelManager.EndWeaponFocus();
        PrefabsContainer.instance.gameConstants.enemyWeaponEnabled = false;
        // Uses the collider cached by the last pickup or throw.
        p_collider.isTrigger = false;
        isChairIdle = true;
        Invoke("TriggerOn", 1.5f);
    }
    void TriggerOn()
    {
        // Repeats the idle reset; it is also reached 3 s after TurnGravity on the drop path.
        isChairIdle = true;
        focusWeapon = false;
        LevelManager.EndWeaponFocus();
    }
    void ChangeCameraFocus()
    {
        LevelManager.cameraState = LevelManager.GameCameraState.OWN_FOCUS;
    }
    public void DropChair()
    {
        // The item goes back under the scene's pickup items container, taken in Start.
        pickupChair.transform.parent = itemsContainer.transform;
        // Needs p_rbody and p_collider from an earlier AttackChairButtonCalled, and a non-null
        // pickupChair.
        p_rbody.useGravity = true;
        p_collider.isTrigger = false;
        p_rbody.isKinematic = false;
        // isChairIdle turns true only when TriggerOn runs, 1.5 s + 3 s = 4.5 s after the drop.
        Invoke("TurnGravity", 1.5f);
        PrefabsContainer.instance.gameConstants.enemyWeaponEnabled = false;
        PrefabsContainer.instance.gameConstants.enemyAttackingWithWeapon = false;

        AiAnimation.Share.animator.SetBool("PickUp", false);
        AiAnimation.Share.animator.SetBool("Weapon", false);
    }
    void TurnGravity()
    {
        // Keeps x and z in the container's space and sets the height to yPositioin.
        pickupChair.transform.localPosition = new Vector3(pickupChair.transform.localPosition.x, yPositioin, pickupChair.transform.localPosition.z);
        Invoke("TriggerOn", 3f);
    }
}
