/*
 * Keeps this object on a tagged focus object and turned to that object's heading. Each frame it
 * searches again for the PlayerCamerFocus tag and keeps the last object found. It copies the
 * position only while the level's current player is named "Player", and copies the yaw only while
 * the player movement is not moving.
 */
using UnityEngine;

public class MovementCameraFocus : MonoBehaviour
{

    public GameObject player;

    private bool hasPlayers;


    void Start()
    {
        setPlayerCamera();
    }



    public void setPlayerCamera()
    {
        player = GameObject.FindGameObjectWithTag("PlayerCamerFocus");
        hasPlayers = true;
    }



    // Update is called once per frame
    void Update()
    {
        if (GameObject.FindGameObjectWithTag("PlayerCamerFocus"))
        {
            player = GameObject.FindGameObjectWithTag("PlayerCamerFocus");
            hasPlayers = true;
        }

        if (hasPlayers && player != null)
        {
            if (LevelManager.instance.currentPlayer.name.Equals("Player"))
        {
            transform.position = new Vector3(player.transform.position.x,
                        player.transform.position.y, player.transform.position.z);
        }
        }

        if (player != null && !playerMovement._instance.moving)
        {

            // Only yaw is followed; pitch and roll are held at zero.
            transform.rotation = Quaternion.Euler(0, player.transform.eulerAngles.y, 0);

        }

    }
}
