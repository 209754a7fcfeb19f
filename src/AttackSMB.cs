/*
 * Drives the timing of an attack animation state for whichever character owns the animator. On
 * entering the state, both idle flags are cleared and the attacker's WaitForAttack coroutine
 * starts. As the state plays, damage is applied once, at 10% for BlendValue below 7 and after 50%
 * otherwise. A chair or table attack triggers one throw through the player's or the AI's
 * controller. OnStateExit clears the one-shot flags so the next entry can fire again.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
public class AttackSMB : StateMachineBehaviour
{
  private float blendValue;

  private bool isDamageDone;
  private bool isChairThrown;
  private bool isPlayer;
  private int chairAttack, tableAttack;
  public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
  {
    blendValue = animator.GetFloat("BlendValue");

    PrefabsContainer.instance.gameConstants.isPlayerIdle = false;
    PrefabsContainer.instance.gameConstants.isEnemyIdle = false;

    // The "MyPlayer" tag decides whether the player's or the AI's animation component is driven
    // here.
    if (animator.gameObject.tag == "MyPlayer")
    {
      isPlayer = true;
      playerAnimation.Share.waitingForAttack = true;
      playerAnimation.Share.StartCoroutine(playerAnimation.Share.WaitForAttack(stateInfo.length));
    }
    else
    {
      isPlayer = false;
      AiAnimation.Share.waitingForAttack = true;
      AiAnimation.Share.StartCoroutine(AiAnimation.Share.WaitForAttack(stateInfo.length));
    }

  }

  public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
  {
    // During the first 20% of the state, a coroutine that already finished is restarted, and the
    // chair and table attack ids are cached.
    if (stateInfo.normalizedTime < 0.2)
    {
      if (isPlayer && !playerAnimation.Share.waitingForAttack)
      {
        playerAnimation.Share.waitingForAttack = true;
        playerAnimation.Share.StartCoroutine(playerAnimation.Share.WaitForAttack(stateInfo.length));
      }
      else if (!isPlayer && !AiAnimation.Share.waitingForAttack)
      {
        AiAnimation.Share.waitingForAttack = true;
        AiAnimation.Share.StartCoroutine(AiAnimation.Share.WaitForAttack(stateInfo.length));

      }
      chairAttack = PrefabsContainer.instance.gameConstants.Chair_Attack;
      tableAttack = PrefabsContainer.instance.gameConstants.Table_Attack;
    }
    if (animator.GetFloat("BlendValue") < 7 && !isDamageDone && stateInfo.normalizedTime > 0.1f)
    {
      playerAnimation.Share.DamageDone(false);
      isDamageDone = true;
      if (PrefabsContainer.instance.gameConstants.enemyLife <= 0)
      {
        AiAnimation.Share.playDeathAnimation();
      }
    }
    if (stateInfo.normalizedTime > 0.1f)
    {
      // Compares the float parameter exactly against the cached integer ids.
      if (animator.GetFloat("AttackBlend") == tableAttack || animator.GetFloat("AttackBlend") == chairAttack)
      {
        if (!isChairThrown)
        {
          // attackingWithWeapon selects the player's ChairController; otherwise the AI's
          // controller throws.
          if (PrefabsContainer.instance.gameConstants.attackingWithWeapon)
          {
            ChairController._instance.ThrowChair_sec();
          }
          else
          {
            AiWeaponController._instance.ThrowChair_sec();
          }
          isChairThrown = true;
        }
        else { }
      }
      else { }
    }
    if (stateInfo.normalizedTime > 0.5f)
    {
      if (animator.GetFloat("BlendValue") >= 7 && !isDamageDone)
      {
        LevelManager.instance.currentPlayer.GetComponent<playerAnimation>().DamageDone(true);
        isDamageDone = true;
      }
      if (PrefabsContainer.instance.gameConstants.enemyLife <= 0)
      {
        AiAnimation.Share.playDeathAnimation();
      }
    }
  }

  public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
  {
    // Resetting here lets a later entry into this state deal damage and throw again.
    isDamageDone = false;
    isChairThrown = false;
  }
}
