/*
 * Deactivates its own object on enable unless a rumble game is playing.
 */
using UnityEngine;

public class carForEnemies : MonoBehaviour
{
    private void OnEnable()
    {
        if (PrefabsContainer.instance.gameConstants.isPlayingRumbleGame == false)
        {
            gameObject.SetActive(false);
        }
    }
}
