/*
 * Drives an Animator from held keys: each key clears the previous animation's bool, sets a new one
 * and writes a BlendValue float. The keys are checked in a fixed order, so if several are held
 * only the first in the chain acts (A, S, Z, X, Space, D, M). After the key check, the bool for
 * currentAnimation is cleared once layer 0 of that state is past 80% of its clip.
 */
using UnityEngine;

public class PlayerActionsListener : MonoBehaviour
{
    Animator animator;
    private string currentAnimation=string.Empty;

    // Start is called before the first frame update
    void Start()
    {
        animator = GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKey(KeyCode.A))
        {
            stopAnimation(currentAnimation);
            currentAnimation = "attack";
            playAnimation(currentAnimation);
            // The four attack keys share one bool and differ only in BlendValue: 0, 0.166, 0.333
            // and 0.5.
            animator.SetFloat("BlendValue", 0.0f);
        }
        else if (Input.GetKey(KeyCode.S))
        {
            stopAnimation(currentAnimation);
            currentAnimation = "attack";
            playAnimation(currentAnimation);
            animator.SetFloat("BlendValue", 0.166f);
        }
        else if (Input.GetKey(KeyCode.Z))
        {
            stopAnimation(currentAnimation);
            currentAnimation = "attack";
            playAnimation(currentAnimation);
            animator.SetFloat("BlendValue", 0.333f);
        }
        else if (Input.GetKey(KeyCode.X))
        {
            stopAnimation(currentAnimation);
            currentAnimation = "attack";
            playAnimation(currentAnimation);
            animator.SetFloat("BlendValue", 0.5f);
        }
        else if (Input.GetKey(KeyCode.Space))
        {
            stopAnimation(currentAnimation);
            currentAnimation = "impact";
            playAnimation(currentAnimation);
            animator.SetFloat("BlendValue", 0.66f);

        }
        else if (Input.GetKey(KeyCode.D))
        {
            stopAnimation(currentAnimation);
            currentAnimation = "dodge";
            playAnimation(currentAnimation);
            animator.SetFloat("BlendValue", 0.66f);
        }
        else if (Input.GetKey(KeyCode.M))
        {
            stopAnimation(currentAnimation);
            // death is not stored in currentAnimation, so neither the 80% check nor a later key
            // press clears its bool.
            playAnimation("death");
        }

        AnimatorStateInfo animatorStateInfo = animator.GetCurrentAnimatorStateInfo(0);
        // Until a key is pressed, currentAnimation is empty, so IsName fails and nothing is
        // cleared.
        if (animatorStateInfo.IsName(currentAnimation) && animatorStateInfo.normalizedTime > 0.8f) 
        {
            stopAnimation(currentAnimation);
        }
    }

    private void playAnimation(string name)
    {
        animator.SetBool(name, true);
    }
    private void stopAnimation(string name)
    {
        animator.SetBool(name, false);
    }
}
