/*
 * Gives the object a random starting rotation, filtered per axis by rotation, and then moves it
 * along its own local axis at speed units per second.
 */
using UnityEngine;

public class CFX_Demo_Translate : MonoBehaviour
{
    public float speed;
    public bool gravity;
    public Vector3 rotation;
    public Vector3 axis;
    private Vector3 dir;

    public CFX_Demo_Translate()
    {
        speed = 30f;
        rotation = Vector3.forward;
        axis = Vector3.forward;
    }

    void Start()
    {
        // Each angle is drawn from 0 to 360 and then multiplied by the matching rotation
        // component. With the default forward mask (0,0,1), only roll is randomized.
        dir = new Vector3(Random.Range(0f, 360f), Random.Range(0f, 360f), Random.Range(0f, 360f));
        dir.Scale(rotation);

        transform.localEulerAngles = dir;
    }

    void Update()
    {
        transform.Translate(axis * speed * Time.deltaTime, Space.Self);
    }
}
