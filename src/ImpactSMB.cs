/*
 * On entering an impact state it marks the chair weapon attack as completed. It then starts the
 * impact wait coroutine on the player or AI animation singleton, depending on whether the
 * animator's object is tagged MyPlayer. While normalized time is below 0.2, it starts the wait
 * again if that singleton's waitingForImpact flag has been cleared.
 */
using UnityEngine;

public class ImpactSMB : StateMachineBehaviour
{
    /// <summary>
    /// Set on entry; it tells OnStateUpdate which singleton to check.
    /// </summary>
    bool isPlayer;

    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        ChairController._instance.weaponAttackCompleted = true;
        if (animator.gameObject.tag == "MyPlayer")
        {
            Debug.Log("Wait for state length : " + stateInfo.length);
            isPlayer = true;
            // The flag is raised before the coroutine starts so that OnStateUpdate does not start
            // a second wait.
            playerAnimation.Share.waitingForImpact = true;
            playerAnimation.Share.StartCoroutine(playerAnimation.Share.WaitForImpact(stateInfo.length)); ;
        }
        else
        {
            Debug.Log("Wait for state length : " + stateInfo.length);
            isPlayer = false;
            AiAnimation.Share.waitingForImpact = true;
            AiAnimation.Share.StartCoroutine(AiAnimation.Share.WaitForImpact(stateInfo.length)); ;
        }
    }
    override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (stateInfo.normalizedTime < 0.2)
        {
            if (isPlayer && !playerAnimation.Share.waitingForImpact)
            {
                playerAnimation.Share.waitingForImpact = true;
                playerAnimation.Share.StartCoroutine(playerAnimation.Share.WaitForImpact(stateInfo.length)); ;
            }
            else if (!isPlayer && !AiAnimation.Share.waitingForImpact)
            {
                AiAnimation.Share.waitingForImpact = true;
                AiAnimation.Share.StartCoroutine(AiAnimation.Share.WaitForImpact(stateInfo.length));
            }
        }
    }

    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
    }
}
