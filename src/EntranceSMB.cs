/*
 * Animator state behaviour that rolls a whole-number BlendValue from 0 to 6 each time its state is
 * entered.
 */
using UnityEngine;

public class EntranceSMB : StateMachineBehaviour
{
    Animator anim;
    float timeStarted = 0;
    bool countStarted = false;
    float myTime = 0;
    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        int minActionBlend = 0;
        int maxActionBlend = 6;
        // Adding 1 makes the integer Range include 6.
        int randomBlend = Random.Range(minActionBlend, (maxActionBlend + 1));
        animator.SetFloat("BlendValue", randomBlend);

    }
    void CountTime()
    {
        timeStarted = Time.timeSinceLevelLoad;
        myTime += Time.deltaTime;
        // myTime grows by each frame's deltaTime, and ChangeState runs on every call once myTime
        // passes 5 seconds.
        if (myTime > 5)
        {
            ChangeState();
        }
    }

    void ChangeState()
    {
        anim.SetBool("Walking", true);
        int minActionBlend = 0;
        int maxActionBlend = 2;
        // Range(0, 2) excludes 2, so the blend is 0 or 1.
        int randomBlend = Random.Range(minActionBlend, maxActionBlend);
        anim.SetFloat("BlendValue", randomBlend);
    }
}
