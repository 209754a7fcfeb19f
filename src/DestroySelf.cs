using UnityEngine;

/// <summary>
/// Removes its GameObject at startup and logs the name.
/// </summary>
public class DestroySelf : MonoBehaviour
{
	// Use this for initialization
	void Start ()
    {
        Debug.Log("Object to destroy: " + gameObject.name);
        Destroy(this.gameObject);	
	}

    // Update is called once per frame
    void Update ()
    {
		
	}
}
