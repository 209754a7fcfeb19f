/*
 * On each enable, after one second, points the EntranceCamera on cameraRef at focusRef with zero
 * distance and a height of 2.
 */
using UnityEngine;

public class RumbleCutSceneObjectCamera : MonoBehaviour
{
    public GameObject cameraRef;
    public GameObject focusRef;
    private void OnEnable()
    {
        Invoke("waitAndActive", 1f);
    }

    void waitAndActive()
    {
        cameraRef.GetComponent<EntranceCamera>().target = focusRef.transform;
        cameraRef.GetComponent<EntranceCamera>().defaultDistance = 0f;
        cameraRef.GetComponent<EntranceCamera>().distance = 0f;
        cameraRef.GetComponent<EntranceCamera>().height = 2f;
    }
}
