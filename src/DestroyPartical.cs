using UnityEngine;

public class DestroyPartical : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // The effect object removes itself half a second after it spawns.
        Destroy(gameObject, 0.5f);
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
