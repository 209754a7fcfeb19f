/*
 * Attack throws this rigidbody along its forward axis with forceToThrow. ResetWeapon puts it back
 * at its start position, facing throwAt, while Update keeps distanceFromObject current. Start must
 * run first to record the origin and fetch the Rigidbody.
 */
using UnityEngine;

public class ItemTest : MonoBehaviour
{
    public Rigidbody rigidBody;
    public float forceToThrow;

    public GameObject throwAt;
    public float distanceFromObject;
    private Vector3 originPosition;

    // Start is called before the first frame update
    void Start()
    {
        originPosition = transform.position;

        rigidBody = GetComponent<Rigidbody>();
    }
    public void Attack()
    {
        rigidBody.useGravity = true;
        rigidBody.isKinematic = false;
        // AddForce defaults to ForceMode.Force, so the push is scaled by mass and the physics
        // step.
        rigidBody.AddForce(transform.forward * forceToThrow);
    }
    public void ResetWeapon()
    {
        // Being kinematic stops physics from moving the body while it is placed back.
        rigidBody.isKinematic = true;
        transform.position = originPosition;
        transform.LookAt(throwAt.transform.position);

    }
    // Update is called once per frame
    void Update()
    {
        distanceFromObject = Vector3.Distance(transform.position, throwAt.transform.position);
    }
}
