/*
 * Drives the player's Animator through named bool and float parameters for the combat code. Attack
 * raises the attack bool with an AttackBlend value. Impact starts ImpactAnimation, which may wait,
 * sets get-up parameters, then raises the impact bool with an ImpactBlend value; currentAnimation
 * remembers which bool was raised last. Each Update caches the layer-0 state, runs the death
 * sequence once Dead has been called, and clears currentAnimation once its state is 90% played,
 * except for attack and impact, which WaitForAttack and WaitForImpact clear before setting
 * playerCombat.currentState back to idle. While ComboCheck is on, stopAnimation clears nothing.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class playerAnimation : MonoBehaviour {
	/// <summary>
	/// Set only by Dead; Update checks it every frame and then runs the death sequence.
	/// </summary>
	private bool isDead;
	/// <summary>
	/// Carries the hit type from Impact into the ImpactAnimation coroutine it starts.
	/// </summary>
	private int impactType;
	public bool walking;

	/// <summary>
	/// When false, Walk writes 0 to the Walk parameter whatever speed it is given.
	/// </summary>
	private bool canWalk = true;

	private float totTime = 0f;

	public bool reEnter;

	public AudioClip attackDodged;
	public AudioClip recievedLeftPunch;
	public AudioClip recievedRightPunch;
	private float finishTime = 0f;
	// Start Animator
	public Animator animator;
	/// <summary>
	/// Refreshed at the start of every Update, so the warm-up, taunt and reset methods see the
	/// state as it was in the last Update, not as it is now.
	/// </summary>
	private AnimatorStateInfo animationState;
	/// <summary>
	/// Bool parameter raised last; Update compares it with the current state name, so the automatic
	/// reset only works when the parameter and the state share a name.
	/// </summary>
	public string currentAnimation;
	AiAnimation aiAnimationScript;
	/// <summary>
	/// Awake overwrites this, so it points at the last instance to wake.
	/// </summary>
	public static playerAnimation Share;
	public bool gameConstantComboCheck;

	public bool HitDamage;
	/// <summary>
	/// One-shot flags read by DamageDone; playerCombat.initiatePlayerReaction sets hitOnEnemy
	/// together with causedDamage.
	/// </summary>
	public bool hitOnPlayer;
	public bool hitOnEnemy;
	// Damge caused while combat is stored here
	public bool wasCombo;
	public float causedDamage;
	// Check if player is idle or not
	public bool isIdle;
	// Check for the state of Getup
	public bool gettingUp;

	private bool delayComboEnd;
	private float waitAfterCombo = 1.0f;
	private float waitDone;
	private Coroutine impactCoroutine;
	/// <summary>
	/// ********** Render fight animation as fast as the combat animation - configure Avatar
	/// </summary>
	public Animator[] childAnimator;
	public GameObject playerContainer;
	public bool waitingForAttack;
	public bool waitingForImpact;

	public void Awake () {
		Share = this;
	}

	/// <summary>
	/// Uses an Animator on this object or its children first and falls back to the current
	/// player's; if neither exists, only an error is logged.
	/// </summary>
	public void Start () {
		waitAfterCombo = 1;
		// Get Animator Componet from the current gameObject
		animator = GetComponentInChildren<Animator> ();
		if (animator == null) {
			animator = LevelManager.instance.currentPlayer.GetComponentInChildren<Animator> ();
			if (animator == null)
				Debug.LogError ("Could not find the player animator");
		}
		animator.SetBool ("impact", false);
		aiAnimationScript = GameObject.FindGameObjectWithTag ("OponentTeam").GetComponent<AiAnimation> ();
	}

	/// <summary>
	/// On the first enable this runs before Start, and Start then assigns the animator again
	/// through its own lookup.
	/// </summary>
	void OnEnable () {
		animator = GetComponent<Animator> ();
		AssignAvatar ();
	}



	/// <summary>
	/// Inactive player models are moved under playerContainer; active ones are parented here with
	/// zero local position and rotation. Each active child Animator not tagged MyPlayer then hands
	/// its avatar to this animator and is disabled, so only this Animator plays the model, and
	/// Rebind follows every avatar change.
	/// </summary>
	public void AssignAvatar () {
		for (int i = 0; i < PrefabsContainer.instance.gameConstants.TotalPlayers; i++) {
			if (LevelManager.instance.Players[i].activeInHierarchy == false) {
				LevelManager.instance.Players[i].transform.parent = playerContainer.transform;
			} else if (LevelManager.instance.Players[i].activeInHierarchy == true) {
				LevelManager.instance.Players[i].transform.parent = this.transform;
				LevelManager.instance.Players[i].transform.localPosition = Vector3.zero;
				LevelManager.instance.Players[i].transform.localEulerAngles = Vector3.zero;
			}
		}

		childAnimator = GetComponentsInChildren<Animator> ();

		foreach (Animator child in childAnimator) {
			if (child.gameObject.tag != "MyPlayer" && child.gameObject.activeInHierarchy) {
				animator.avatar = child.avatar;
				child.enabled = false;
				animator.Rebind ();
			}
		}

	}

	/// <summary>
	/// Sprinting sets the blend to 2 and walking sets it to 1, so this method never writes 0.
	/// </summary>
	public void Sprint (bool sp) {
		float blnd = 0.0f;
		if (sp)
			blnd = 2f;
		else
			blnd = 1f;
		animator.SetFloat ("Sprint", blnd);
	}

	public void Walk (float w) {
		if (canWalk != false) {
			animator.SetFloat ("Walk", w);
		} else {
			animator.SetFloat ("Walk", 0f);
		}
	}

	// Animator bool names passed to playAnimation.
	public static class ANIMATIONS {
		public const string CLIMB = "Climb";
	}

	public void playAnimation (string name) {
		animator.SetBool (name, true);
	}

	/// <summary>
	/// While ComboCheck is on, every caller of this method, including Update's automatic reset and
	/// the death sequence, leaves the bool set.
	/// </summary>
	public void stopAnimation (string name) {
		if (PrefabsContainer.instance.gameConstants.ComboCheck) //when combo check is true we can't cancel an animation
        {
			Debug.Log ("Returning control because combo check is enabled");
			return;
		}
		animator.SetBool (name, false);
	}

	public void stopAllAnimations () {

	}

	public void StopAllAnimations_ForDeath () {
		animator.SetBool ("dodge", false);
		animator.SetBool ("walking", false);
		animator.SetBool ("idle", false);
	}

	/// <summary>
	/// FindGameObjectWithTag returns a single object, so only one wall is moved to the Environment
	/// layer.
	/// </summary>
	void changeLayer () {
		GameObject.FindGameObjectWithTag ("wall").layer = LayerMask.NameToLayer ("Environment");
	}

	/// <summary>
	/// Ends 0.05 s before the given time, so a wait of 1.2 clears the attack bool after 1.15 s. It
	/// also resets the static combat state shared with playerCombat.
	/// </summary>
	public IEnumerator WaitForAttack (float wait) {
		float offset = 0.05f;
		yield return new WaitForSeconds (wait - offset);
		animator.SetBool ("attack", false);
		playerCombat.currentState = playerCombat.myPlayerState.idle;
		waitingForAttack = false;
	}

	/// <summary>
	/// Does the same reset as WaitForAttack, but at once and with no delay.
	/// </summary>
	public void resetAnimationAfterRumble () {
		animator.SetBool ("attack", false);
		playerCombat.currentState = playerCombat.myPlayerState.idle;
		waitingForAttack = false;
	}

	/// <summary>
	/// Like WaitForAttack, but it clears both impact and GetUp, so a knockdown's get-up ends
	/// together with the hit.
	/// </summary>
	public IEnumerator WaitForImpact (float wait) {
		float offset = 0.05f;
		yield return new WaitForSeconds (wait - offset);
		animator.SetBool ("impact", false);
		animator.SetBool ("GetUp", false);
		playerCombat.currentState = playerCombat.myPlayerState.idle;
		waitingForImpact = false;
	}

	// Update is called once per frame
	public void Update () {
		animationState = animator.GetCurrentAnimatorStateInfo (0);
		gameConstantComboCheck = PrefabsContainer.instance.gameConstants.ComboCheck;
		// Holding C raises Climb every frame the key is down.
		if (Input.GetKey (KeyCode.C)){
			playAnimation("Climb");
		}
		// StopAllCoroutines cancels any pending WaitFor or ImpactAnimation coroutine first. Both
		// branches disable this component, so the block runs on a single frame; the else branch
		// also stops the current animation before setting the death parameters again.
		if (isDead) {
			StopAllCoroutines ();
			stopAnimation ("impact");
			animator.SetFloat ("DeathValue", 1f);
			playAnimation ("death");
			AudioManager.instance.PlaySound ("Death");
			if (animationState.IsName ("death")) {
				this.enabled = false;
			} else {
				stopAnimation (currentAnimation);
				animator.SetFloat ("DeathValue", 1f);
				playAnimation ("death");
				this.enabled = false;
			}
		}

		// Reset animation after a certain time
		if (animationState.IsName (currentAnimation) && animationState. normalizedTime > 0.9f)
        {
			if (currentAnimation != "attack" && currentAnimation != "impact") {
				finishTime = 0f;
				stopAnimation (currentAnimation);
			}
		}
	}

	/// <summary>
	/// While getting up, the GetUp bool is cleared now and again after 0.5 s through Invoke by
	/// method name; StopGetUpAnimation then resets gettingUp. When not getting up, the call goes on
	/// to the AI's stopGetUp.
	/// </summary>
	public void stopGetUp () {
		if (gettingUp) {
			stopAnimation ("GetUp");
			Invoke ("StopGetUpAnimation", 0.5f);
		} else {
			StopGetUpAnimation ();
		}
	}

	public void StopGetUpAnimation () {

		if (gettingUp) {
			gettingUp = false;
			stopAnimation ("GetUp");
		} else {
			AiAnimation.Share.stopGetUp ();
		}
	}

	/// <summary>
	/// Does nothing if the entry state is already playing. Unlike tauntAnimation, it does not stop
	/// the previous currentAnimation first.
	/// </summary>
	public void playWarmUpAnimation () {
		if (animationState.IsName ("entry")) {
			return;
		} else {
			currentAnimation = "entry";
			playAnimation (currentAnimation);
			animator.SetFloat ("BlendValue", 0f);
			playAnimation ("entry");
		}
	}

	public void tauntAnimation () {
		if (animationState.IsName ("taunt")) {
			return;
		} else {
			stopAnimation (currentAnimation);
			currentAnimation = "taunt";
			playAnimation (currentAnimation);
			animator.SetFloat ("BlendValue", 1f);
			playAnimation (currentAnimation);
		}
	}

	/// <summary>
	/// playerCombat.Update calls this every frame while playerCurrentState is idle.
	/// </summary>
	public void resetAnimation () {
		if (animationState.IsName ("walking")) {
			stopAnimation ("walking");
		}
	}

	/// <summary>
	/// AttackBlend receives the raw attack type, so type 23 writes 23. currentAnimation is assigned
	/// last so that the stop above clears the previous animation.
	/// </summary>
	public void Attack (int attackType) {
		// Reset impact and attacking
		stopAnimation (currentAnimation);
		// Set blend value
		animator.SetFloat ("AttackBlend", attackType);
		// Set animation duration
		finishTime = 0f;
		// Play animation based on the attack type
		playAnimation ("attack");
		currentAnimation = "attack";
	}

	/// <summary>
	/// While dead, no impact coroutine starts, so the hit type is stored but never played.
	/// </summary>
	public void Impact (int hitType) {
		impactType = hitType;
		if (!isDead) {
			impactCoroutine = StartCoroutine (ImpactAnimation ());
		}

	}

	public void Victory () {
		stopAnimation (currentAnimation);
		animator.SetFloat ("PostMatch", 1f);
		playAnimation ("postMatch");
	}

	public IEnumerator ImpactAnimation () {
		// Copied so that later steps keep this hit's type even if Impact runs again while this
		// coroutine waits; the first checks read the field before any yield.
		int impactNo = impactType;
		stopAnimation ("impact");
		stopAnimation (currentAnimation);
		// Types below 11 wait 0.25 s before reacting, or 0.6 s for the chair attack; types 11 to
		// 29 react at once.
		if (impactType < 11) {
			if (impactType == PrefabsContainer.instance.gameConstants.Chair_Attack) {
				yield return new WaitForSeconds (0.6f);
			} else
			{
				yield return new WaitForSeconds (0.25f);
			}
		}
		if (impactNo > 29) {
			animator.SetBool ("GetUp", true);
			// Types above 29 are knockdowns: type 31 gives getUp 2, one of the cases that force
			// GetUpValue 3, while type 35 gives 6 and a random value of 0, 1 or 2, since the
			// integer Random.Range excludes its upper bound.
			int getUp = impactNo - 29;
			if (getUp < 20) {
				if (getUp == 2 || getUp == 9 || getUp == 13) {
					animator.SetFloat ("GetUpValue", 3);
				} else {
					int r = Random.Range (0, 3);
					animator.SetFloat ("GetUpValue", r);
				}
			} else {
				// Types of 49 and above give getUp 20 or more and only reset GetUp_Initial.
				animator.SetFloat ("GetUp_Initial", 0);
			}

			#region Penalty - Std Backward Getup
			if (impactNo == PrefabsContainer.instance.gameConstants.Table_Attack) {
				yield return new WaitForSeconds (0.6f);
			}
			#endregion
		}
		// HitDamage is set before the impact bool is raised.
		HitDamage = true;
		animator.SetFloat ("ImpactBlend", impactNo);
		currentAnimation = "impact";
		animator.SetBool (currentAnimation, true);

		yield return new WaitForSeconds (0.25f);

		impactNo = impactNo > 8 ? 5 : impactNo == 8 ? 7 : impactNo;
	}

	/// <summary>
	/// ************** For Attack from Animation Event Parameters.
	/// </summary>
	/// <param name="isCombo">If set to <c>true</c> is combo.</param>
	public void DamageDone (bool isCombo) {
		wasCombo = isCombo;
		// Only one flag is handled per call, the player's first. Each flag is cleared before
		// damage is applied, so a repeated call without a new hit does nothing; causedDamage
		// itself is kept.
		if (hitOnPlayer) {
			hitOnPlayer = false;
			playerStatus.instance.Damage (causedDamage);
		} else if (hitOnEnemy) {
			hitOnEnemy = false;
			AiScript.instance.LoseLife (causedDamage);
		}
	}

	void waitAndAnimateRing () {
	}

	public void Dead () {
		isDead = true;
	}

	public bool isPlayingPunchAnimation () {
		// Reads the current player's animator, found as Start finds the one this script drives.
		Animator childAnimator = LevelManager.instance.currentPlayer.GetComponentInChildren<Animator> ();
		return childAnimator.GetBool ("attack");
	}

	/// <summary>
	/// Reads the impact bool the same way isPlayingPunchAnimation reads attack.
	/// </summary>
	public bool isPlayingImpactAnimation () {
		Animator childAnimator = LevelManager.instance.currentPlayer.GetComponentInChildren<Animator> ();
		return childAnimator.GetBool ("impact");
	}




	private void punchEffects (int effect) {
		GameObject hitEffect = Instantiate (PrefabsContainer.instance.HitEffects[effect]);
		// Spawns the chosen HitEffects entry 2.5 units above this object.
		hitEffect.transform.position = new Vector3 (transform.position.x, transform.position.y + 2.5f, transform.position.z);
	}

	private void playerEffects () {
		GameObject playerEff = Instantiate (PrefabsContainer.instance.substituteEffect);
		// Spawns the effect offset by 0.5 on every axis from this object.
		playerEff.transform.position = new Vector3 (transform.position.x + 0.5f, transform.position.y + 0.5f, transform.position.z + 0.5f);
	}
}
