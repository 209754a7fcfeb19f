using UnityEngine;

public class TransformForwardTest : MonoBehaviour {

    public float speed;
    // Use this for initialization
    void Start () {

	}
	
	// Update is called once per frame
	void Update () {

        // Adds a world-space forward vector to the local position, which matches world movement
        // only when there is no rotated or scaled parent.
        transform.localPosition += transform.forward * Time.deltaTime * speed;
    }
}
