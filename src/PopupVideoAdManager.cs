/*
 * The close button destroys this popup's whole root object, which removes the entire instantiated
 * hierarchy.
 */
using UnityEngine;

public class PopupVideoAdManager : MonoBehaviour
{
    void Start()
    {
        
    }

    public void WatchVideo()
    {
       
    }

    public void CloseButton()
    {
        GameObject.Destroy(transform.root.gameObject);
    }
}
