/*
 * Each frame, while the game has no win status and an object tagged HUD exists, casts an unlimited
 * ray forward from this transform against two layers and draws it in the Scene view. A hit closer
 * than one unit cross-fades the root's Animation to "idle_1".
 */
using UnityEngine;

public class RaycasterScript : MonoBehaviour
{
   RaycastHit hit;
   public int minLayerMask = 11;
   public int maxLayerMask = 12;

   // Use this for initialization
   void Start ()
   {
		
	}
	
	// Update is called once per frame
	void Update ()
   {
      // One bit per layer: with 11 and 12 the mask selects layers 11 and 12.
      int layerMask = (1 << minLayerMask) | (1 << maxLayerMask);

       // FindGameObjectWithTag runs every frame, and its result only gates the cast.
       if (PrefabsContainer.instance.gameConstants.winStatus == GameConstants.WinStatus.NONE && GameObject.FindGameObjectWithTag("HUD") != null)
       {
           if (Physics.Raycast(transform.position, transform.TransformDirection(Vector3.forward), out hit, Mathf.Infinity, layerMask))
           {
               Debug.DrawRay(transform.position, transform.TransformDirection(Vector3.forward) * hit.distance, Color.yellow);
               Debug.Log("Did Hit: " + hit.distance);

               // The test is strict: a hit at 0.8 switches to idle, one at exactly 1.0 only logs
               // the hit object's name.
               if (hit.distance < 1f)
               {
                   Debug.Log("-----------------------Animation is idle_1");
                   // A fade of 0.0001 seconds makes the switch to idle_1 practically instant.
                   transform.root.gameObject.GetComponent<Animation>().CrossFade("idle_1", 0.0001f);
               }

               else
               {
                   Debug.Log("hit " + hit.transform.name);
               }
           }
           else
           {
               // On a miss the ray is drawn in white to a fixed length of 1000 units.
               Debug.DrawRay(transform.position, transform.TransformDirection(Vector3.forward) * 1000, Color.white);
           }
       }

        else
        {
            Debug.Log("Condition false for raycasting ");
        }
	}
}
