/*
 * Sets a random orientation once in Awake, drawing each Euler angle between min and max. By
 * default only yaw varies, from 0 to 360 degrees.
 */
using UnityEngine;

public class CFX_Demo_RandomDir : MonoBehaviour
{
    public Vector3 min;
    public Vector3 max;

    public CFX_Demo_RandomDir()
    {
        min = new Vector3(0f, 0f, 0f);
        max = new Vector3(0f, 360f, 0f);
    }

    void Awake()
    {
        transform.eulerAngles = new Vector3(Random.Range(min.x, max.x), Random.Range(min.y, max.y), Random.Range(min.z, max.z));
    }
}
