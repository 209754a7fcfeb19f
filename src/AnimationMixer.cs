/*
 * Sets up layered playback for the Animation component on this object. Start loops every clip,
 * assigns clip layers and mixing transforms, then stops playback. The three methods each move two
 * named clips between layers and cross-fade to one of them, and a higher layer takes blend weight
 * ahead of a lower one.
 */
using UnityEngine;

public class AnimationMixer : MonoBehaviour
{
    public Transform shoulder;
    // Use this for initialization
    void Start()
    {
        GetComponent<Animation>().wrapMode = WrapMode.Loop;
        GetComponent<Animation>()["cross"].wrapMode = WrapMode.Loop;
        GetComponent<Animation>()["standard_walk_inPlace"].layer = 0;
        GetComponent<Animation>()["cross"].layer = 1;
        GetComponent<Animation>()["running_inPlace"].layer = 2;
        // Limits "cross" to the shoulder transform and its children, so on layer 1 it can drive
        // the arm while a lower-layer walk keeps moving the rest of the body.
        GetComponent<Animation>()["cross"].AddMixingTransform(shoulder);
        GetComponent<Animation>()["box_walk"].AddMixingTransform(transform);
        GetComponent<Animation>().Stop();
        print("hello world");
    }


    public void MergeTwoAnimations(string highPriorityAnimation, string lowPriorityAnimation)
    {
        GetComponent<Animation>()[lowPriorityAnimation].layer = 0;
        GetComponent<Animation>()[highPriorityAnimation].layer = 2;
        // CrossFade stops only clips on the faded clip's own layer (2 here), so the low clip on
        // layer 0 keeps playing or stays stopped as it was, and blends beneath.
        GetComponent<Animation>().CrossFade(highPriorityAnimation);
    }

    void UndoMixedAnimation(string highPriorityAnimation, string lowPriorityAnimation)
    {
        GetComponent<Animation>()[lowPriorityAnimation].layer = 1;
        GetComponent<Animation>()[highPriorityAnimation].layer = 1;
        // With both clips on layer 1, cross-fading to the low clip also fades the high one out.
        GetComponent<Animation>().CrossFade(lowPriorityAnimation);
    }

    void ApplyThirdAnimation(string highPriorityAnimation, string lowPriorityAnimation, string thirdAnimation)
    {
        GetComponent<Animation>()[lowPriorityAnimation].layer = 0;
        GetComponent<Animation>()[highPriorityAnimation].layer = 0;
        GetComponent<Animation>().CrossFade(thirdAnimation);
    }
}
