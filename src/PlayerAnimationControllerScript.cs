/*
 * Every sixteenth LateUpdate, while no win status is set and an object tagged HUD exists, sweeps a
 * sphere forward from this transform against layers 13, 15 and 16. The hit distance goes into the
 * static gloveDistance, which keeps its last value whenever the sweep finds nothing.
 */
using UnityEngine;

public class PlayerAnimationControllerScript : MonoBehaviour
{
    RaycastHit hit;
    int enemyLayer;
    public static float gloveDistance;

    int frameCount = 0;
    playerAnimation pAnimation;
    // Use this for initialization
    void Start()
    {
        enemyLayer = LayerMask.NameToLayer("Enemy");
        pAnimation = transform.root.gameObject.GetComponent<playerAnimation>();
    }

    void LateUpdate()
    {
        frameCount++;

        // The counter runs 1 to 15 doing nothing; on 16 it resets to 0 and the sweep runs, so it
        // repeats every 16 frames.
        if (frameCount > 15)
        {
            frameCount = 0;

            // Layers 13, 15 and 16 only; enemyLayer is not used in the mask.
            int layerMask = 1 << 13 | 1 << 15 | 1 << 16;

            if (PrefabsContainer.instance.gameConstants.winStatus == GameConstants.WinStatus.NONE && GameObject.FindGameObjectWithTag("HUD") != null)
            {
                // The 0.75 radius lets the sweep catch colliders slightly off the centre line, and
                // its length has no limit.
                if (Physics.SphereCast(transform.position, 0.75f, transform.TransformDirection(Vector3.forward), out hit, Mathf.Infinity, layerMask))
                {
                    gloveDistance = hit.distance;
                }
            }
        }
    }
}
