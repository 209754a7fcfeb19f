/*
 * Ends the get-up animation through playerAnimation once the state's normalized time passes
 * 0.9999, which is nearly one full play.
 */
using UnityEngine;

public class GetUpSMB : StateMachineBehaviour
{
    override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (stateInfo.normalizedTime > 0.9999f)
        {
            playerAnimation.Share.stopGetUp();
        }
    }
}
