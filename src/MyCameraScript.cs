using UnityEngine;

/// <summary>
/// This component does nothing on its own and has no per-frame logic.
/// </summary>
public class MyCameraScript : MonoBehaviour {
	
	/// <summary>
	/// Use this for initialization
	/// </summary>
	void Start () {
	
	}
	
	/// <summary>
	/// Update is called once per frame
	/// </summary>
	void Update () {
	
	}
}
