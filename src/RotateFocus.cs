using UnityEngine;

public class RotateFocus : MonoBehaviour {

    public float speed;
    Vector3 target;

    void Start()
    {
        // Eases from the current rotation to a yaw of 320 degrees over 5 seconds.
        target = new Vector3(0f, 320f, 0f);

        iTween.RotateTo(gameObject, iTween.Hash("rotation",target,"easeType", iTween.EaseType.easeInOutSine,"time",5f));
    }
	// Update is called once per frame
	void Update () {

        // The sweep across the 0 to 90 range waits until the Start tween has ended, and runs on the
        // running time.
        if (GetComponent<iTween>() != null) return;
        transform.rotation = Quaternion.Euler(0, Mathf.PingPong(Time.time * speed, 90f), 0);
        
    }
}
