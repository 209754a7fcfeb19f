using UnityEngine;

/// <summary>
/// Gives every child Animation a looping crowd clip chosen at random.
/// </summary>
public class AudienceContrler : MonoBehaviour
{

    string[] names = { "Take 001", "SimpleMove", "Claping", "Strike", "LeftRightShaking","LeftShaking","RightHandShaknig" };
    // Start is called before the first frame update
    void Start()
    {
        Animation[] animations = this.gameObject.GetComponentsInChildren<Animation>();

        foreach (Animation animation in animations)
        {
            // The int overload of Random.Range excludes the upper bound, so indices 0 to 4 are
            // picked.
            string clipName = names[Random.Range(0,5)];
            animation.wrapMode = WrapMode.Loop;
            animation.GetComponent<Animation>().CrossFade(clipName);
            // A random start offset of 0 to 3 seconds keeps neighbours from moving in step.
            animation[clipName].time = Random.Range(0.0f, 3.0f);
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
