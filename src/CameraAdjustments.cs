/*
 * Eases the menu camera toward a pose picked from the static MenuManager.state: a rest pose, or a
 * tagged entrance or combo target. OnEnable records the camera's enabled pose as the rest pose. If
 * one of the two static flags is set, it snaps straight onto that target and clears the flag.
 * Update then moves a tenth of the remaining way each frame, looking up a missing target on one
 * frame and moving from the next.
 */
using UnityEngine;

public class CameraAdjustments : MonoBehaviour {

	public bool shouldTrack;
	public float distance = 1f;
	public float height = 0.04f;
	public float heightDamping = 1f;
	/// <summary>
	/// The entrance target is the first child of the object tagged "EntranceTarget", not the tagged
	/// object itself.
	/// </summary>
	private GameObject entranceTarget;
	private GameObject comboTarget;
	private Vector3 initialCameraPosition;
	private Vector3 resetCamera;
	private Quaternion resetCameraRotation;

	/// <summary>
	/// These one-shot flags are read and cleared only in OnEnable. When one is set, the camera
	/// starts on that target instead of easing across from the rest pose.
	/// </summary>
	public static bool moveCameraFromEntranceToMain;
	public static bool moveCameraFromComboSelectionToMain;

	void OnEnable()
	{
		initialCameraPosition = transform.position;
		resetCamera = initialCameraPosition;
        resetCameraRotation = transform.rotation;
		if (moveCameraFromEntranceToMain) 
		{
			if (entranceTarget == null) 
			{
				entranceTarget = GameObject.FindGameObjectWithTag ("EntranceTarget").transform.GetChild(0).gameObject;
				transform.position = entranceTarget.transform.position;
				transform.rotation = entranceTarget.transform.rotation;
			}
			else 
			{
				transform.position = entranceTarget.transform.position;
				transform.rotation = entranceTarget.transform.rotation;
			}
			moveCameraFromEntranceToMain = false;
		}
		else if(moveCameraFromComboSelectionToMain) 
		{
			if (comboTarget == null) 
			{
				comboTarget = GameObject.FindGameObjectWithTag ("ComboTarget").transform.gameObject;
				transform.position = comboTarget.transform.position;
				transform.rotation = comboTarget.transform.rotation;
			}
			else {
				transform.position = comboTarget.transform.position;
				transform.rotation = comboTarget.transform.rotation;
			}
			moveCameraFromComboSelectionToMain = false;
		}
	} 
	
	// Update is called once per frame
	void Update () {
        if (MenuManager.state == MenuManager.MenuState.ZERO)
        {
            // A factor of 0.1 per frame covers 10% of the remaining gap. A gap of 10 units becomes
            // 9 after one frame and about 3.5 after ten frames (10 × 0.9^10), so the speed depends
            // on frame rate.
            transform.position = Vector3.Lerp(transform.position, resetCamera, 0.1f);
            transform.rotation = Quaternion.Slerp(transform.rotation, resetCameraRotation, 0.1f);
        }
        else if (MenuManager.state == MenuManager.MenuState.ENTRANCE_SELECTION) 
		{
			if (entranceTarget == null) 
			{
				// Only the lookup runs on this frame. Movement starts on the next frame, once the
				// field is filled.
				entranceTarget = GameObject.FindGameObjectWithTag ("EntranceTarget").transform.GetChild(0).gameObject;
			}
			else 
			{
				transform.position = Vector3.Lerp(transform.position, entranceTarget.transform.position, 0.1f);
				transform.rotation = Quaternion.Slerp(transform.rotation, entranceTarget.transform.rotation, 0.1f);
			}
		}
		else if(MenuManager.state == MenuManager.MenuState.COMBO_SELECTION) 
		{
			if (comboTarget == null) 
			{
				comboTarget = GameObject.FindGameObjectWithTag ("ComboTarget").transform.gameObject;
			}
			else {
				transform.position = Vector3.Lerp(transform.position, comboTarget.transform.position, 0.1f);
		        transform.rotation = Quaternion.Slerp (transform.rotation, comboTarget.transform.rotation, 0.1f);
			}
		}
		else {
            // Every state not matched above eases back to the pose recorded in OnEnable, just as
            // ZERO does.
            transform.position = Vector3.Lerp(transform.position, resetCamera, 0.1f);
            transform.rotation = Quaternion.Slerp(transform.rotation, resetCameraRotation, 0.1f);
        }
    }

    void LateUpdate() {
	}
	
}
