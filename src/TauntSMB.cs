/*
 * Resets the animator float BlendValue to 0 each time the state this behaviour is attached to is
 * entered.
 */
using UnityEngine;
public class TauntSMB : StateMachineBehaviour
{
    public int minAnim;
    public int maxAnim;
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        animator.SetFloat("BlendValue", 0);
    }
}
