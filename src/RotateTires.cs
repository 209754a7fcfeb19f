/*
 * OnEnable resets moveTires, sets speed to 30, and subscribes to EntranceMover.rotateTyreEvent;
 * OnDisable unsubscribes. Each time the event fires, this object spins linearly about z, one full
 * turn every four seconds, on a loop.
 */
using UnityEngine;

public class RotateTires : MonoBehaviour
{
    public static bool moveTires = false;
    public float speed;
    public Vector3 rotateTo;

    public RotateTires()
    {
        rotateTo = Vector3.up;
        speed = 20f;
    }

    private void OnEnable()
    {
        moveTires = false;
        speed = 30;
        EntranceMover.rotateTyreEvent += rotateTyre;
    }
    
    void OnDisable()
    {
        EntranceMover.rotateTyreEvent -= rotateTyre;
    }

    public void rotateTyre()
    {
        iTween.RotateBy(gameObject, iTween.Hash("z", 1f, "time", 4f, "easetype", "linear", "looptype", iTween.LoopType.loop));
    }
}
