/*
 * Deactivates its own object as soon as it is enabled during a rumble game, so it remains only
 * outside rumble mode.
 */
using UnityEngine;

public class RumbleGamePlayEnablerCollider : MonoBehaviour
{
    private void OnEnable()
    {
        if (PrefabsContainer.instance.gameConstants.isPlayingRumbleGame == true)
        {
            gameObject.SetActive(false);
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
