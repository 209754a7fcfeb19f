/*
 * Runs the fighters' idle animator state. On entry it sets both fighters' height to 0.2 and picks
 * a random idle blend, or blend 20 while Weapon is set. While the state plays it keeps that blend
 * current and, early in the state, marks both fighters idle in the shared game constants.
 */
using UnityEngine;

public class IdleSMB : StateMachineBehaviour
{
    float totTime;

	
	// OnStateEnter is called when a transition starts and the state machine starts to evaluate this state
	override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        {

            if (LevelManager.instance)
            {
                LevelManager.instance.player.transform.position = new Vector3(LevelManager.instance.player.transform.position.x, 0.2f, LevelManager.instance.player.transform.position.z);
                LevelManager.instance.enemy.transform.position = new Vector3(LevelManager.instance.enemy.transform.position.x, 0.2f, LevelManager.instance.enemy.transform.position.z);
                
            }

        }

        // The integer Random.Range excludes its upper bound, so this picks 1 to 5.
        int random = Random.Range(1, 6);

        if (animator.GetBool("Weapon"))
            random = 20;
        animator.SetFloat("BlendValue", random);
    }
    override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {

        // Switches to blend 20 during the state once Weapon turns on, but not while either side is
        // attacking with a weapon.
        if (animator.GetBool("Weapon") &&  !PrefabsContainer.instance.gameConstants.attackingWithWeapon && !PrefabsContainer.instance.gameConstants.enemyAttackingWithWeapon && animator.GetFloat("BlendValue") != 20)
        {
            animator.SetFloat("BlendValue", 20);

        }

        // On a looping state normalizedTime keeps growing past 1, so this 0.1 to 0.2 window only
        // matches during the first pass.
        if (stateInfo.normalizedTime > 0.1 && stateInfo.normalizedTime < 0.2)
        {
            PrefabsContainer.instance.gameConstants.isPlayerIdle = true;
            PrefabsContainer.instance.gameConstants.isEnemyIdle = true;
        }
    }

	// OnStateExit is called when a transition ends and the state machine finishes evaluating this state
	override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        playerMovement.canMove = true;
 }
}
