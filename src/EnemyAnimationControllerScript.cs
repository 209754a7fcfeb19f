/*
 * Caches the index of the "Player" layer and the AiAnimation component on the root object when the
 * script starts. gloveDistance is static, so every instance shares one value.
 */
using UnityEngine;

public class EnemyAnimationControllerScript : MonoBehaviour
{
    RaycastHit hit;
    int playerLayer;
    public int minLayerMask = 11;
    public int maxLayerMask = 12;
    public static float gloveDistance;

    int frameCount = 0;
    AiAnimation aiAnimation;
    // Use this for initialization
    void Start()
    {
        playerLayer = LayerMask.NameToLayer("Player");
        aiAnimation = transform.root.gameObject.GetComponent<AiAnimation>();
    }

    float tt;
}
