/*
 * Controls a pickup prop. Start finds the RingCenter object and caches the Rigidbody and
 * BoxCollider. StartClamping raises clamPosition for four seconds, after which StopClamping clears
 * it and turns gravity back on. Every collision is added to collidedWithObjects. ManageGrounded
 * makes the body kinematic and lowers it at gravity units per second while no ground lies within
 * 10 units below.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PickItemManager : MonoBehaviour
{
    public bool clamPosition;
    public bool isInPosition;
    public bool isIdle;

    public GameObject ringOrigin;


    private Rigidbody rb;

    float x_velocity;
    float z_velocity;
    bool grounded;
    public float gravity;
    public float maxDistance;

    public float distance;
    public List<GameObject> collidedWithObjects = new List<GameObject>();
    BoxCollider boxCollider;
    // Start is called before the first frame update
    void Start()
    {
        ringOrigin = GameObject.FindGameObjectWithTag("RingCenter");

        rb = GetComponent<Rigidbody>();
        boxCollider = GetComponent<BoxCollider>();
    }


    private void Update()
    {

    }
    void ManageGrounded()
    {
        if (!rb.isKinematic)
        {
            rb.isKinematic = true;
            rb.useGravity = false;

        }
       RaycastHit hitInfo;
            if (!Physics.Raycast(transform.position, Vector3.down, out hitInfo, 10))
            {
            // Translate uses local space by default, so this downward move follows the object's
            // own rotation.
            transform.Translate(Vector3.down * Time.deltaTime * gravity);
            Debug.Log("not hitting raycast");
            }
       

    }
    public void StartClamping()
    {
        clamPosition = true;
        isInPosition = false;
        // Invoke looks up StopClamping by name, so renaming that method stops the timer from
        // firing.
        Invoke("StopClamping", 4f);
    }

    void StopClamping()
    {
        clamPosition = false;
        isInPosition = false;
        rb.useGravity = true;
    }
    private void OnCollisionEnter(Collision other)
    {
        // The object is added on every collision, so one object that touches twice appears twice.
        collidedWithObjects.Add(other.gameObject);

        if (other.gameObject.tag== "RingCollider" || other.gameObject.tag =="wall")
        {
          

                if (clamPosition)
                {
            }
        }

    }
    private void OnTriggerEnter(Collider other)
    {

    }


    IEnumerator ResetForce()
    {
        rb.isKinematic = true;
        yield return new WaitForSeconds(0.5f);
        rb.isKinematic = false;
    }
}
