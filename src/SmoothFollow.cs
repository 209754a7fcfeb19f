/*
 * Chase camera that runs in LateUpdate, after other updates. It places itself distance units
 * behind the target along a smoothed heading and at a smoothed height above it, then looks at the
 * target. Heading and height each move by damping times frame time of the remaining gap. For
 * example, rotationDamping 3 at 60 fps closes about 5% of the angle per frame.
 */
using UnityEngine;

public class SmoothFollow : MonoBehaviour
{

    public Transform target;
    public bool shouldTrack = false;

    public float distance = 10.0f;
    public float height = 5.0f;
    public float heightDamping = 2.0f;
    public float rotationDamping = 3.0f;


    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    void LateUpdate()
    {
        float wantedRotationAngle = target.eulerAngles.y;
        float wantedHeight = target.position.y + height;

        float currentRotationAngle = transform.eulerAngles.y;
        float currentHeight = transform.position.y;

        currentRotationAngle = Mathf.LerpAngle(currentRotationAngle, wantedRotationAngle, rotationDamping * Time.deltaTime);
        currentHeight = Mathf.Lerp(currentHeight, wantedHeight, heightDamping * Time.deltaTime);

        Quaternion currentRotation = Quaternion.Euler(0, currentRotationAngle, 0);

        transform.position = target.position;
        // Subtracting the rotated forward vector puts the camera behind the smoothed heading
        // rather than in front of it.
        transform.position -= currentRotation * Vector3.forward * distance;

        transform.position = new Vector3(transform.position.x, currentHeight, transform.position.z);
        transform.LookAt(target, Vector3.up);
    }
}
