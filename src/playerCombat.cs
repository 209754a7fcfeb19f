/*
 * Resolves player attacks. CallAttack sets the static currentState and sends Attack to this
 * object's components, which reaches this class's Attack. From the attack type's range, Attack
 * picks damage and stamina cost, checks the distance to the enemy, and calls
 * initiatePlayerReaction. That call makes the enemy play an impact and stores the scaled damage on
 * playerAnimation for its DamageDone to apply. SetPosition and ForcePosition pull the player to a
 * fixed attack distance from the enemy, and SaveDistanceValues stores the tuned distances in
 * PlayerPrefs.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class playerCombat : MonoBehaviour
{
	public enum playerState {
		None,//no uses until now
		idle,
		WARM_UP,
		Default_State
	}
	/// <summary>
	/// Static and shared by all instances; when it is idle, Update clears walking every frame.
	/// </summary>
	public static playerState playerCurrentState;
	public enum myPlayerState {
		idle,
		attack,
		impact,
		substitute,
		weapon,
		death,
		afterDeath
	}

	/// <summary>
	/// Static and shared; playerAnimation's WaitFor coroutines and resetAnimationAfterRumble set it
	/// back to idle.
	/// </summary>
	public static myPlayerState currentState;
	public string state;

	playerMovement pm;
	playerAnimation playerAnimationScript;
	// Ratio of attack
	public float attackRatio = 0f;
	bool isDead = false;
	private float damageCaused = 0f;

	GameObject enemy;
	playerStatus playerStatusScript;
	// Is my player warmed up
	bool isWarmedUp = false;
	//lose stamina when attack
	private int staminaLoose_SimpleAttack = 20;
	private int staminaLoose_Combos = 45;

	public bool testMode;
	public float[] distanceToHitSimple;//from 1 to 9
	public float[] distanceToHitCombo;//from 20 to 29
	public float[] distanceToHitGetupCombo;//from 30 to 40

	public float damageForTest = 80f;
	public float distanceToHit = 3f;
	public float maxDistanceForAttack = 0.9f;

	public static playerCombat instance;

	void Awake () {
		// The first instance stays registered; later ones do not replace it.
		if (instance == null) {
			instance = this;
		}
	}
	public void Start () {

		playerStatusScript = transform.GetComponent<playerStatus> ();

		pm = GetComponent<playerMovement> ();
		enemy = playerStatusScript.enemy;
		playerAnimationScript = transform.GetComponent<playerAnimation> ();

		if (PrefabsContainer.instance.gameConstants.isGameStarted)
        {
			Invoke ("enabled", 4f);
		}

		damageForTest = 80;
		distanceToHitSimple = PrefabsContainer.instance.gameConstants.Attacking_Distance_Simple;
		distanceToHitCombo = PrefabsContainer.instance.gameConstants.Attacking_Distance_Combo;
		distanceToHitGetupCombo = PrefabsContainer.instance.gameConstants.Attacking_Distance_ComboGetup;
	}

	public void Update () {
		// Flips once per press of T.
		if (Input.GetKeyDown (KeyCode.T)) {
			testMode = !testMode;
		}

		// Mirrors the static state as text on this instance.
		state = currentState.ToString ();
		if (playerCurrentState == playerCombat.playerState.idle) {
			playerAnimationScript.walking = false;
			playerAnimationScript.resetAnimation ();
		}
	}

	/// <summary>
	/// ********************For Distance Setting
	/// </summary>
	public void SaveDistanceValues () {
		// Each element is saved under its array's key followed by its index.
		for (int i = 0; i < distanceToHitSimple.Length; i++) {
			// The matching gameConstants arrays are written by index, so each must be at least as
			// long as the array saved into it.
			PlayerPrefs.SetFloat ("Distance_Simple" + i, distanceToHitSimple[i]);
			PrefabsContainer.instance.gameConstants.Attacking_Distance_Simple[i] = distanceToHitSimple[i];
		}

		for (int i = 0; i < distanceToHitCombo.Length; i++) {
			PlayerPrefs.SetFloat ("Distance_Combo" + i, distanceToHitCombo[i]);
			PrefabsContainer.instance.gameConstants.Attacking_Distance_Combo[i] = distanceToHitCombo[i];
		}

		for (int i = 0; i < distanceToHitGetupCombo.Length; i++) {
			PlayerPrefs.SetFloat ("Distance_GetupCombo" + i, distanceToHitGetupCombo[i]);
			PrefabsContainer.instance.gameConstants.Attacking_Distance_ComboGetup[i] = distanceToHitGetupCombo[i];
		}

		// A SavedDistances marker is written before PlayerPrefs.Save flushes all the keys.
		PlayerPrefs.SetInt ("SavedDistances", 2);
		PlayerPrefs.Save ();
	}

	void AttackingCombo () {
		// Flags the AI weapon controller as in a combo and clears it 3 s later through Invoke by
		// method name.
		AiWeaponController._instance.inComboAttack = true;
		AiWeaponController._instance.InComboAttack ();
		AiWeaponController._instance.Invoke ("Not_inComboAttack", 3f);
	}

    public void CallAttack (int attackType) {
		currentState = myPlayerState.attack;
		// SendMessage calls every method named Attack on this object's components, not only the
		// one in this class.
		gameObject.SendMessage ("Attack", attackType);
	}

	/// <summary>
	/// *********** For Attack Parameters.
	/// </summary>
	/// <param name="attackType">Attack type.</param>
	public void Attack (int attackType) {
		if (playerStatusScript) {
			// The 5-point stamina cost is charged only when the status script is already cached;
			// otherwise it is fetched from the current player for this call.
			StartCoroutine (playerStatusScript.LoseStamina (5));
		} else {
			playerStatusScript = LevelManager.instance.currentPlayer.GetComponent<playerStatus>();
			enemy = playerStatusScript.enemy;
		}

		// Types below 10 are simple, 20 to 29 are combos and 30 to 39 are get-up combos, each
		// indexing its own damage table from 0. Types 10 to 19 match no range and keep the
		// defaults set here.
		int type = attackType;
		int damageIndex = attackType;
		int damageValue = PrefabsContainer.instance.gameConstants.Damage_Simple[0];
		int stamina_value = staminaLoose_SimpleAttack;
		if (damageIndex < 10) {
			damageValue = PrefabsContainer.instance.gameConstants.Damage_Simple[damageIndex];
			stamina_value = staminaLoose_SimpleAttack;
		} else if (damageIndex >= 20 && damageIndex < 30) {
			damageIndex = damageIndex - 20; //reducing 20 because damage_combo array staring with 0;
			damageValue = PrefabsContainer.instance.gameConstants.Damage_Combo[damageIndex];
			stamina_value = staminaLoose_Combos;
			AttackingCombo ();
		} else if (damageIndex >= 30 && damageIndex < 40) {
			damageIndex = damageIndex - 30;
			damageValue = PrefabsContainer.instance.gameConstants.Damage_GetUp[damageIndex];
			stamina_value = staminaLoose_Combos;
			AttackingCombo ();
		}

		if (testMode)
			damageValue = (int) damageForTest;

		// Damage scales with the player's stamina: stamina 80 and damage 25 give 20.
		damageCaused = (playerStatusScript.stamina * damageValue) / 100f;

		if (type < 19) //simple attack
        {
			// Simple attacks land only within the allowed distance for their type, and then
			// SetPosition runs without the follow-up correction.
			if (playerMovement._instance.distanceFromEnemy < PrefabsContainer.instance.gameConstants.AttackAllowed_Distance_Simple[type]) {
				initiatePlayerReaction(damageCaused,attackType);
				StartCoroutine(playerStatusScript.LoseStamina(stamina_value));
				maxDistanceForAttack = PrefabsContainer.instance.gameConstants.Attacking_Distance_Simple[type]; //this is not actual distance value in unity enviornment
                SetPosition();
				forceDistance = false;
			}
		}

		else if (playerMovement._instance.distanceFromEnemy < distanceToHit && type != PrefabsContainer.instance.gameConstants.Chair_Attack && type != PrefabsContainer.instance.gameConstants.Table_Attack) //Two type of combo -20to30 - 31to40
        {
			// Combos land within distanceToHit; when not sprinting, the player is snapped into
			// place and forceDistance schedules a second correction.
			initiatePlayerReaction (damageCaused, attackType);
			StartCoroutine (playerStatusScript.LoseStamina(stamina_value));

            if (type < 30) {
				type -= 20;
				maxDistanceForAttack = PrefabsContainer.instance.gameConstants.Attacking_Distance_Combo[type];
				if (!playerMovement._instance.sprint) {
					SetPosition ();
					forceDistance = true;
				}
			}
			else {
				type -= 30;
				maxDistanceForAttack = PrefabsContainer.instance.gameConstants.Attacking_Distance_ComboGetup[type];
				if (!playerMovement._instance.sprint) {
					SetPosition ();
					forceDistance = true;
				}
			}
		}

		if (attackType == PrefabsContainer.instance.gameConstants.Chair_Attack || attackType == PrefabsContainer.instance.gameConstants.Table_Attack) {
			// Chair and table attack types trigger the reaction here with no distance check.
			initiatePlayerReaction (damageCaused, attackType);
			StartCoroutine (playerStatusScript.LoseStamina (stamina_value));
		}
		if (LevelManager.instance)
			LevelManager.instance.AddHit("player");
	}

	Vector3 vect;
	/// <summary>
	/// Moves the player along the line to the enemy by distanceFromEnemy minus
	/// maxDistanceForAttack; for example, 3 and 0.9 give a step of 2.1, and a distance below the
	/// maximum gives a negative step that moves the player away.
	/// </summary>
	public void SetPosition () {
		//done to correct the player position in conncetion with enemy.. this brings player closer to enemy
		vect = LevelManager.instance.enemy.transform.localPosition - transform.localPosition;
		vect = vect.normalized;
		vect = vect * (playerMovement._instance.distanceFromEnemy - maxDistanceForAttack);
		transform.localPosition += vect;

		if (forceDistance) {
			// Any earlier ForcePosition is stopped, and the new one is given the position just
			// corrected.
			if (forceCoroutine != null) {
				StopCoroutine (forceCoroutine);
			}
			Vector3 targetPosition = transform.localPosition;
			forceCoroutine = StartCoroutine (ForcePosition (targetPosition));
		}
	}

	Coroutine forceCoroutine;
	bool forceDistance = false;

	IEnumerator ForcePosition (Vector3 targetPosition) {
		// Waits about one frame's deltaTime, snaps again through SetPosition, and then clears
		// forceDistance. At the end of the frame it snaps once more if the player is no longer at
		// the recorded position.
		yield return new WaitForSeconds (Time.deltaTime);
		SetPosition ();
		forceDistance = false;
		yield return new WaitForEndOfFrame ();
		if (transform.localPosition != targetPosition) {
			SetPosition ();
		}
	}

	float dist;

	/// <summary>
	/// ************* For showing Impact.. both simple and 
	/// </summary>
	/// <param name="damageCaused">Damage caused.</param>
	public void initiatePlayerReaction (float damageCaused, int attackType) {
		// Slow motion runs for combos 20 to 29 and for type 30, chair and table attacks.
		if (attackType >= 20 && attackType < 30) {
			LevelManager.instance.cameraSlowMotionEffectForEvent(attackType,true,false);
		}
		if (attackType == 30 || attackType == PrefabsContainer.instance.gameConstants.Chair_Attack || attackType == PrefabsContainer.instance.gameConstants.Table_Attack) {
			LevelManager.instance.cameraSlowMotionEffectForEvent (attackType, true, false);
		}

		// Pending AI animation coroutines are cancelled before the enemy receives Impact.
		AiAnimation.Share.StopAllCoroutines (); //to consider combo check
		enemy.SendMessage ("Impact", attackType);
		// Damage caused on the basis of current stamina of oponent
		damageCaused = (damageCaused * (PrefabsContainer.instance.gameConstants.PLAYER_STRENGTH_VALUE / 100f))*1.5f;
		// Cause the damage to oponent
		playerAnimationScript.hitOnEnemy = true;
		playerAnimationScript.causedDamage = damageCaused;
	}

	public void Dead () {
		isDead = true;
	}

	[ContextMenu("Test Mode")]
    public void TurnTestMode () {
		testMode = !testMode;
		damageForTest = 200;
	}
}
