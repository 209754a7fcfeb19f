/*
 * Measures the distance to objB every frame. When MaintainDistance is called, it moves this object
 * along the line to objB until that distance equals distanceToMaintain.
 */
using UnityEngine;

public class TestMovement : MonoBehaviour {

    public GameObject objB;

    public float distanceToMaintain;
    public float distance;
    Vector3 vect;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update ()
    {

        distance = Vector3.Distance(transform.position, objB.transform.position);
    }

    /// <summary>
    /// Both branches take the same step: the unit direction to objB times (distance minus
    /// distanceToMaintain), which is negative when too close. With a target of 5, a distance of 8
    /// moves 3 units toward objB and a distance of 2 moves 3 units away. The distance used is the
    /// one from the last Update.
    /// </summary>
    public void MaintainDistance()
    {
        if (distance > distanceToMaintain)
        {
            vect = objB.transform.position - transform.position;
            vect = vect.normalized;
            vect *= distance - distanceToMaintain;

            transform.position += vect;
        }

        if (distance < distanceToMaintain)
        {
            vect = objB.transform.position - transform.position;
            vect = vect.normalized;
            vect *= distance - distanceToMaintain;

            transform.position += vect;
        }
    }
}
