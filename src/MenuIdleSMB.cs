using UnityEngine;

public class MenuIdleSMB : StateMachineBehaviour
{

    float totTime;

    // OnStateEnter is called when a transition starts and the state machine starts to evaluate this state
    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // Clears check on entry, before a menu idle is picked.
        animator.SetBool("check", false);
        // The int overload excludes the max, so this gives 0 or 1, choosing one of two menu idles.
        animator.SetFloat("BlendValue", Random.Range(0, 2));
    }

    override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        
    }

    // OnStateExit is called when a transition ends and the state machine finishes evaluating this state
    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {

    }
}
