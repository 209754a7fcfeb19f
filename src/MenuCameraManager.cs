using UnityEngine;

public class MenuCameraManager : MonoBehaviour
{
    public GameObject Camera;
    public GameObject initialPosition;

    Transform moveTo;

    // Start is called before the first frame update
    void Start()
    {
        moveTo = initialPosition.transform;
    }

    // Update is called once per frame
    void Update()
    {
        // Compares references, so this is always true unless moveTo is the camera itself. It eases
        // every frame.
        if (moveTo != Camera.transform)
        {
            // A fixed 10% per frame, so the glide speed depends on frame rate and only gets close
            // to the target without ever reaching it.
            Camera.transform.position = Vector3.Lerp(Camera.transform.position, moveTo.position, 0.1f);
            Camera.transform.rotation = Quaternion.Slerp(Camera.transform.rotation, moveTo.rotation, 0.1f);
        }
    }

    public void Move(Transform toPosition)
    {
        moveTo = toPosition;
    }
}
