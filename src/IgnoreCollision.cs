/*
 * Stops this object's collider from colliding with the CharacterControllers of the first two
 * entries in player, once in Start and again in Update after the game has started.
 */
using UnityEngine;

public class IgnoreCollision : MonoBehaviour
{
    public GameObject[] player;
    bool ignored;

    // Start is called before the first frame update
    void Start()
    {
        // player needs at least two entries, and each must have a CharacterController.
        Physics.IgnoreCollision(GetComponent<Collider>(), player[0].GetComponent<CharacterController>());
        Physics.IgnoreCollision(GetComponent<Collider>(), player[1].GetComponent<CharacterController>());
    }

    // Update is called once per frame
    void Update()
    {

        if (!ignored && PrefabsContainer.instance.gameConstants.isGameStarted)
        {

            Physics.IgnoreCollision(GetComponent<Collider>(), player[0].GetComponent<CharacterController>());
            Physics.IgnoreCollision(GetComponent<Collider>(), player[1].GetComponent<CharacterController>());

        }
    }
}
