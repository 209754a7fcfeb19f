/*
 * Drives the opponent's Animator by setting named bool and float parameters when the AI, movement
 * and level code ask for them. It keeps the bool it last turned on in currentAnimation, so the
 * next request can clear that bool first. Awake publishes the instance as Share. OnEnable parents
 * the active enemy model here and copies its avatar onto the driving Animator, and Start then
 * picks that Animator by game mode and caches the player's animation script. Many entry points do
 * nothing once enemyLife is zero or below. Received hits run as a coroutine that also shortens
 * AiScript's delay before its next attack.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class AiAnimation : MonoBehaviour
{
    /// <summary>
    /// Set by Dead outside rumble games; while it is true, Impact starts no coroutine and Block
    /// does nothing.
    /// </summary>
    bool isDead = false;
    public bool walking;
    /// <summary>
    /// Written by Impact just before it starts ImpactAnimation, which reads this field for its
    /// opening delay.
    /// </summary>
    int impactType;
    public bool canWalk = true;

    //fighting sounds
    public AudioClip attackDodged;
    public AudioClip recievedLeftPunch;
    public AudioClip recievedRightPunch;

    public Animator animator;
    /// <summary>
    /// Refreshed from layer 0 at the start of each Update, so the IsName checks in the play methods
    /// see the state as of the latest frame, not changes made earlier in the same frame.
    /// </summary>
    AnimatorStateInfo animationState;
    playerAnimation playerAnimationScript;
    float finishTime;
    /// <summary>
    /// Name of the bool parameter most recently switched on; most play methods clear it through
    /// stopAnimation before switching on the next one, but the post-match methods leave it
    /// unchanged.
    /// </summary>
    public string currentAnimation;
    /// <summary>
    /// Points at the instance whose Awake ran last; AiMovement reaches the animator and the walk
    /// and sprint setters through it.
    /// </summary>
    public static AiAnimation Share;

    /// <summary>
    /// While true, Update pushes deathBlendValue and the postMatch bool every frame.
    /// </summary>
    private bool death;
    private float deathBlendValue;
    public bool gettingUp;
    bool delayComboEnd;
    float waitAfterCombo;
    float waitDone;
    public bool HitDamage;
    public float causedDamage;
    /// <summary>
    /// Handle kept so StopImpact can cancel a running ImpactAnimation; each Impact call overwrites
    /// it, so only the latest one can be stopped this way.
    /// </summary>
    Coroutine impactCoroutine;




    public Animator[] childAnimator;
    public GameObject enemyContainer;
    public bool waitingForAttack;
    public bool waitingForImpact;
    bool impactStarted = false;

    /// <summary>
    /// Knockdown index taken from the impact number, e.g. impact 31 gives 2.
    /// </summary>
    public int getUp;


    public void Awake()
    {
        Share = this;
    }

    public void Start()
    {
        waitAfterCombo = 1;
        // Outside the tutorial the first entry of LevelManager's Enemies supplies the Animator; in
        // the tutorial the first Animator found on this object or below it is used.
        if (PrefabsContainer.instance.gameConstants.mode != GameConstants.GameMode.TUTORIAL)
        {
            animator = LevelManager.instance.Enemies[0].GetComponent<Animator>();
            animator.avatar = LevelManager.instance.Enemies[0].GetComponent<Animator>().avatar;
        }
        else
        {
            animator = GetComponentInChildren<Animator>();
            animator.avatar = GetComponentInChildren<Animator>().avatar;

        }

        // Cached for Block, which dodges only while the player is punching;
        // changeScriptReferenceForSecondaryPlayer refreshes it when the current player changes.
        playerAnimationScript = LevelManager.instance.currentPlayer.GetComponent<playerAnimation>();
    }
    void OnEnable()
    {
        // stopEntry clears the entry bool one second later, so entry is requested only for that
        // first second after each enable.
        Invoke("stopEntry", 1f);
        // Unity runs OnEnable before Start, so on the first enable Start replaces this choice; on
        // later enables the Animator on this object itself stays in use.
        animator = GetComponent<Animator>();
        AssignAvatar();
    }


    public void AssignAvatar()
    {
        // Enemies must hold at least TotalPlayers entries. Inactive models move under
        // enemyContainer, and active ones are parented here with zero local position and rotation
        // so that they follow this object.
        for (int i = 0; i < PrefabsContainer.instance.gameConstants.TotalPlayers; i++)
        {
            if (!LevelManager.instance.Enemies[i].activeInHierarchy)
            {
                LevelManager.instance.Enemies[i].transform.parent = enemyContainer.transform;
            }
            else if (LevelManager.instance.Enemies[i].activeInHierarchy)
            {
                LevelManager.instance.Enemies[i].transform.parent = this.transform;
                LevelManager.instance.Enemies[i].transform.localPosition = Vector3.zero;
                LevelManager.instance.Enemies[i].transform.localEulerAngles = Vector3.zero;
            }
        }

        // GetComponentsInChildren also returns an Animator on this object itself. Each Animator
        // not tagged OponentTeam hands its avatar to the driving animator, which is rebound to
        // pick up the new bones, and is then disabled.
        childAnimator = GetComponentsInChildren<Animator>();
        foreach (Animator anim in childAnimator)
        {
            if (anim.gameObject.tag != "OponentTeam")
            {
                animator.avatar = anim.avatar;
                animator.Rebind();
                anim.enabled = false;
            }
        }
    }

    public void changeScriptReferenceForSecondaryPlayer()
    {
        playerAnimationScript = LevelManager.instance.currentPlayer.GetComponent<playerAnimation>();
        Debug.Log("change script refernce updated...");
    }

    /// <summary>
    /// Waits 0.05 s less than the given time (0.8 resumes after 0.75 s), then clears attack and
    /// puts AiScript back to idle.
    /// </summary>
    public IEnumerator WaitForAttack(float wait)
    {
        float offset = 0.05f;
        yield return new WaitForSeconds(wait - offset);
        animator.SetBool("attack", false);
        AiScript.currentState = AiScript.EnemyState.idle;
        waitingForAttack = false;
    }
    /// <summary>
    /// Ends 0.05 s early like WaitForAttack, then clears both impact and GetUp before putting
    /// AiScript back to idle.
    /// </summary>
    public IEnumerator WaitForImpact(float wait)
    {
        float offset = 0.05f;
        yield return new WaitForSeconds(wait - offset);
        animator.SetBool("impact", false);
        animator.SetBool("GetUp", false);
        AiScript.currentState = AiScript.EnemyState.idle;
        waitingForImpact = false;
    }

    public void Update()
    {
        animationState = animator.GetCurrentAnimatorStateInfo(0);
        if (death)
        {
            animator.SetFloat("BlendValue", deathBlendValue);
            playAnimation("postMatch");
        }
    }
    /// <summary>
    /// Clears GetUp at once and again half a second later through StopGetUpAnimation, which also
    /// resets gettingUp.
    /// </summary>
    public void stopGetUp()
    {
        stopAnimation("GetUp");
        Invoke("StopGetUpAnimation", 0.5f);
    }

    public void StopGetUpAnimation()
    {
        stopAnimation("GetUp");
        gettingUp = false;
    }

    public void Sprint(bool sp)
    {
        float value;
        if (sp)
            value = 2;
        else
            value = 1;

        animator.SetFloat("Sprint", value);
    }
    public void Walk(float w)
    {
        // While canWalk is false, any requested speed is replaced by 0; Walk_Stop keeps it false
        // until Walk_Start.
        if (canWalk)
            animator.SetFloat("Walk", w);
        else
            animator.SetFloat("Walk", 0);
    }
    public void Walk_Stop()
    {
        canWalk = false;
        animator.SetFloat("Walk", 0);
    }

    public void Walk_Start()
    {
        canWalk = true;
    }

    public void stopEntry()
    {
        animator.SetBool("entry", false);

    }











    void playAnimation(string name)
    {
        animator.SetBool(name, true);
    }

    public void stopAnimation(string name)
    {
        // The attack bool survives every stop request while EnemyComboStatus is set, so clearing
        // currentAnimation cannot cut a combo short.
        if (name == "attack" && PrefabsContainer.instance.gameConstants.EnemyComboStatus)
            return;

        animator.SetBool(name, false);
    }
    public void stopAllAnimations()
    {
    }

    /// <summary>
    /// Stopping all coroutines first keeps a pending WaitForAttack, WaitForImpact or
    /// ImpactAnimation from changing parameters or AiScript's state after death; disabling the
    /// component then stops Update.
    /// </summary>
    public void playDeathAnimation()
    {
        StopAllCoroutines();
        animator.SetBool("death", true);
        AudioManager.instance.PlaySound("Death");

        animator.SetFloat("DeathValue", deathBlendValue);
        enabled = false;
    }
    public void playNonCombatAnimations()
    {

    }

    public void playRoundBreakAnimation()
    {
        if (PrefabsContainer.instance.gameConstants.enemyLife <= 0)
            return;


        // Nothing happens if walking is already playing; otherwise the current state and dodge are
        // cleared and walking is requested with BlendValue 1.
        if (animationState.IsName("walking"))
        {
        }
        else
        {
            stopAnimation(currentAnimation);
            stopAnimation("dodge");
            currentAnimation = ("walking");
            playAnimation("walking");
            animator.SetFloat("BlendValue", 1);
            playAnimation(currentAnimation);
        }
    }
    public void tauntAnimation()
    {
        if (PrefabsContainer.instance.gameConstants.enemyLife <= 0)
            return;
        // Requests taunt with BlendValue 0 unless the taunt state is already playing.
        if (animationState.IsName("taunt"))
        {
        }
        else
        {
            stopAnimation(currentAnimation);
            currentAnimation = ("taunt");
            playAnimation(currentAnimation);
            animator.SetFloat("BlendValue", 0);
            playAnimation(currentAnimation);
        }
    }
    public void playWarmUpAnimation()
    {
        if (PrefabsContainer.instance.gameConstants.enemyLife <= 0)
            return;

        // Unlike the other play methods, this does not clear the previous bool before requesting
        // entry.
        if (animationState.IsName("entry"))
        {
            //do nothing
        }
        else
        {
            currentAnimation = ("entry");
            playAnimation(currentAnimation);
            animator.SetFloat("BlendValue", 1);
            playAnimation(currentAnimation);
        }
    }



    public void playRoundVictoryAnimation()
    {
        if (PrefabsContainer.instance.gameConstants.enemyLife <= 0)
            return;

        // Victory and defeat share the postMatch bool and differ only in BlendValue: 0 here, 0.5
        // for defeat; playVictoryAnimation sets the PostMatch float to 1 instead.
        if (animationState.IsName("round_victory"))
        {
            //do nothing
        }
        else
        {

            if (PrefabsContainer.instance.gameConstants.enemyLife <= 0)
                return;

            stopAnimation(currentAnimation);
            animator.SetFloat("BlendValue", 0);
            playAnimation("postMatch");
        }
    }
    public void playRoundDefeatAnimation()
    {
        if (PrefabsContainer.instance.gameConstants.enemyLife <= 0)
            return;


        if (animationState.IsName("round_defeated"))
        {
            //do nothing
        }
        else
        {

            if (PrefabsContainer.instance.gameConstants.enemyLife <= 0)
                return;

            stopAnimation(currentAnimation);
            animator.SetFloat("BlendValue", 0.5f);
            playAnimation("postMatch");
        }
    }


    public void playIdleAnimation()
    {
    }
    public void resetAnimation()
    {
        // Only while walking or entry is playing: both are cleared and AiScript's wait before its
        // next attack becomes 3.
        if (animationState.IsName("walking") || animationState.IsName("entry"))
        {
            stopAnimation("walking");
            stopAnimation("entry");
            GetComponent<AiScript>().timeForNextAttack = 3;
        }

    }

    public void Hit(int attackType)
    {
        if (PrefabsContainer.instance.gameConstants.enemyLife <= 0)
            return;

        stopAnimation("idle");
        stopAnimation("walking");
        stopAnimation("dodge");
        stopAnimation(currentAnimation);
        // attackType goes straight into AttackBlend to pick which attack plays.
        animator.SetFloat("AttackBlend", attackType);

        playAnimation("attack");
        currentAnimation = ("attack");

        if (PrefabsContainer.instance.gameConstants.enemyCalledTheAttack)
        {
            PrefabsContainer.instance.gameConstants.enemyCalledTheAttack = false;
        }
    }

    void stopCurrentAnimation()
    {
        stopAnimation(currentAnimation);
    }


    public void Impact(int hitType)
    {
        if (PrefabsContainer.instance.gameConstants.enemyLife <= 0)
            return;

        // Hits are ignored while the enemy runs a combo.
        if (PrefabsContainer.instance.gameConstants.EnemyComboStatus)
            return;


        impactType = hitType;
        if (isDead == false)
        {
            impactCoroutine = StartCoroutine(ImpactAnimation());
        }
    }

    public void StopImpact()
    {
        if (impactCoroutine != null)
            StopCoroutine(impactCoroutine);
    }


    /// <summary>
    /// Puts AiScript in the impact state, waits according to the hit type, sets the knockdown
    /// parameters for numbers above 29, then switches on impact with ImpactBlend set to the number.
    /// impactStarted is true only while this runs.
    /// </summary>
    public IEnumerator ImpactAnimation()
    {
        AiScript.currentState = AiScript.EnemyState.impact;
        impactStarted = true;
        int impactNo = impactType;

        // Each hit removes 1.5 s from AiScript's wait, but never more than the whole wait and
        // never less than a quarter of it. A wait of 3 gives 1.5/3 = 0.5 and removes 1.5. A wait
        // of 8 gives 0.1875, clamped to 0.25, and removes 2. A wait of 1 gives 1.5, clamped to 1,
        // and leaves 0. Waits of 0.5 or less are untouched.
        if (AiScript.instance.timeForNextAttack > 0.5f)
        {
            float divideValue = 1.5f / AiScript.instance.timeForNextAttack;
            divideValue = Mathf.Clamp(divideValue, 0.25f, 1);

            float toRemove = divideValue * AiScript.instance.timeForNextAttack;
            AiScript.instance.timeForNextAttack -= toRemove;
        }


        // Numbers below 11 delay the reaction by 0.17 s, or by 0.6 s for Chair_Attack.
        if (impactType < 11)
        {
            if (impactType == PrefabsContainer.instance.gameConstants.Chair_Attack)
            {
                yield return new WaitForSeconds(0.6f);
            }
            else
            {
                yield return new WaitForSeconds(0.17f);
            }
        }

        // Numbers above 29 are knockdowns, and getUp is the number minus 29. For getUp 2, 9 or 13,
        // GetUpValue is fixed at 3. For other values below 20 it is a random 0, 1 or 2, since the
        // integer Range excludes 3. From 20 up only GetUp_Initial is set, to 0.
        if (impactNo > 29)
        {
            animator.SetBool("GetUp", true);
            getUp = impactNo - 29;
            if (getUp < 20)
            {
                if (getUp == 2 || getUp == 9 || getUp == 13)
                    animator.SetFloat("GetUpValue", 3);
                else
                {
                    int random = UnityEngine.Random.Range(0, 3);
                    animator.SetFloat("GetUpValue", random);
                }
            }
            else
            {

                animator.SetFloat("GetUp_Initial", 0);
            }

            // Table_Attack adds another 0.6 s before the impact itself.
            if (impactNo == PrefabsContainer.instance.gameConstants.Table_Attack)
            {
                yield return new WaitForSeconds(0.6f);
            }
        }

        // HitDamage is raised only after the delays above have passed.
        HitDamage = true;
        animator.SetFloat("ImpactBlend", impactNo);
        currentAnimation = ("impact");
        animator.SetBool(currentAnimation, true);


        yield return new WaitForSeconds(0.25f);

        if (impactNo < 8)
            impactNo = 5;
        else
            impactNo = UnityEngine.Random.Range(5, 7);
        // impactStarted drops 0.25 s after the impact bool is set; the impact bool stays on until
        // something such as WaitForImpact clears it.
        impactStarted = false;
    }



    public void Block(string hitType)
    {
        if (PrefabsContainer.instance.gameConstants.enemyLife <= 0)
            return;

        if (isDead == false)
        {
            // Dodges only while the player's punch animation is playing, with a dodge sound when
            // sound is on.
            if (playerAnimationScript.isPlayingPunchAnimation())
            {
                if (PrefabsContainer.instance.gameConstants.isSoundOn())
                {
                    GetComponent<AudioSource>().PlayOneShot(attackDodged);
                }
                // Each punch name picks a dodge variant through BlendValue. A name that matches
                // none of them, Combo_Punch included, keeps the previous BlendValue. Matching is
                // case-sensitive, e.g. hook_left but hook_Right.
                if (hitType == "jab")
                {
                    animator.SetFloat("BlendValue", 2);
                }
                if (hitType == "cross")
                {
                    animator.SetFloat("BlendValue", 1);
                }
                if (hitType == "uppercutleft")
                {
                    animator.SetFloat("BlendValue", 0);
                }
                if (hitType == "uppercutright")
                {
                    animator.SetFloat("BlendValue", 0);
                }
                if (hitType == "hook_left")
                {
                    animator.SetFloat("BlendValue", 4);
                }
                if (hitType == "hook_Right")
                {
                    animator.SetFloat("BlendValue", 5);
                }
                if (hitType == "double_punch")
                {
                    animator.SetFloat("BlendValue", 0);
                }
                if (hitType == "Combo_Punch")
                {
                }

                stopAnimation(currentAnimation);
                currentAnimation = ("dodge");
                animator.SetBool(currentAnimation, true);
            }
        }
    }

    public void playVictoryAnimation()
    {
        if (PrefabsContainer.instance.gameConstants.enemyLife <= 0)
            return;

        if (animationState.IsName("round_victory"))
        {
            //do nothing
        }
        else
        {

            if (PrefabsContainer.instance.gameConstants.enemyLife <= 0)
                return;

            stopAnimation(currentAnimation);
            animator.SetFloat("PostMatch", 1);
            playAnimation("postMatch");
        }
    }

    public void Covered()
    {
    }
    public void Uncovered()
    {
    }
    public void Dead()
    {
        // In rumble games isDead stays false, so later impacts and blocks still play.
        if (!PrefabsContainer.instance.gameConstants.isPlayingRumbleGame)
            isDead = true;
    }

    public bool isPlayingPunchAnimation()
    {
        // Enemy_CurrentActive is 1-based: a value of 1 reads Enemies[0]. The result is the attack
        // parameter, not the state actually playing; isPlayingImpactAnimation does the same with
        // impact.
        var m_Animator = LevelManager.instance.Enemies[PrefabsContainer.instance.gameConstants.Enemy_CurrentActive - 1].GetComponent<Animator>();

        bool isPunching = m_Animator.GetBool("attack");
        return isPunching;
    }

    public bool isPlayingImpactAnimation()
    {
        var m_Animator = LevelManager.instance.Enemies[PrefabsContainer.instance.gameConstants.Enemy_CurrentActive - 1].GetComponent<Animator>();

        bool isImpacting = m_Animator.GetBool("impact");
        return isImpacting;
    }

    void punchEffects(int effect)
    {
        // Spawns HitEffects[effect] 2.5 units above this object's position, keeping the prefab's
        // own rotation.
        GameObject blood = Instantiate(PrefabsContainer.instance.HitEffects[effect]);
        blood.transform.position = new Vector3(transform.position.x, transform.position.y + 2.5f, transform.position.z);
    }
}
