/*
 * Every frame, copies the main camera's yaw and local position onto this object with zero pitch
 * and roll, and finds Camera.main again whenever the reference is missing.
 */
using UnityEngine;

public class ChaseCamera : MonoBehaviour
{
    public GameObject mainCamera;
	// Use this for initialization
	void Start ()
    {
        mainCamera = Camera.main.gameObject;
	
	}
	
	// Update is called once per frame
	void Update ()
    {
        if (mainCamera != null)
        {
            transform.localEulerAngles = new Vector3(0, mainCamera.transform.localEulerAngles.y, 0);    
            transform.localPosition = mainCamera.transform.localPosition;
        }
        else
        {
            mainCamera = Camera.main.gameObject;
        }
	}
}
