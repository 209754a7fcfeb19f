/*
 * Spawns the wrestler prefab at index CurrentActivePlayer in Wrestlers as a child of this object,
 * places it at pos, and scales it to twice its unit size.
 */
using UnityEngine;

public class MainMenuCurrentPlayer : MonoBehaviour
{
    public Transform pos;

    // Start is called before the first frame update
    void Start()
    {
        GameObject wrestler = Instantiate(PrefabsContainer.instance.Wrestlers[PrefabsContainer.instance.gameConstants.CurrentActivePlayer]);
        wrestler.transform.parent = transform;        
        wrestler.transform.position = pos.position;
        wrestler.transform.localScale = new Vector3(2,2,2);
    }

   
}
