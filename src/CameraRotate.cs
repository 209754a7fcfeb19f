/*
 * Each frame turns toward the CameraFocus object, then slides right along its own axis, circling
 * it.
 */
using UnityEngine;

public class CameraRotate : MonoBehaviour
{
    public Transform target;

   
    void Awake()
    {
      
        target = GameObject.Find("CameraFocus").transform;
    }

    void Update()
    {
     
       transform.LookAt(target);

        transform.Translate(Vector3.right * Time.deltaTime * 3.0f);

    }
}
