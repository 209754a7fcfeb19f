/*
 * An empty soundEffects handler that BGEnemiesFightManager adds to paired dummies before setting
 * their fight triggers.
 */
using UnityEngine;

public class DummyAnimationReceiver : MonoBehaviour
{
    public void soundEffects()
    {

    }
}
