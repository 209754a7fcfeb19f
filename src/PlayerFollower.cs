using UnityEngine;

public class PlayerFollower : MonoBehaviour
{
    public GameObject playerToFollow;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Copies the local position, so this object and the followed one must share a parent space
        // to line up.
        transform.localPosition = playerToFollow.transform.localPosition;
    }
}
