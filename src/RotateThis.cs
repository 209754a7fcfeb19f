using UnityEngine;

public class RotateThis : MonoBehaviour {

    public float speed;
    public Vector3 rotateTo;

    /// <summary>
    /// Defaults are set in the constructor: spin about world up at 20 degrees per second.
    /// </summary>
    public RotateThis()
    {
        rotateTo = Vector3.up;

        speed = 20f;
    }
	
	// Update is called once per frame
	void Update () {

        // The rotation scales with frame time, so the spin speed does not depend on frame rate.
        transform.Rotate(rotateTo * speed * Time.deltaTime);
	}
}
