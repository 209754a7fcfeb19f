using UnityEngine;
using UnityEngine.EventSystems;


public class HudScript : MonoBehaviour {

    // Use this for initialization
    void Start () {
        
	}
	
	// Update is called once per frame
	void Update () {
      
  
	}
	public void pauseButtonClicked(){
		Debug.Log("Pause button Clicked");
		// Pause menu is spawned before the joystick is hidden.
		Instantiate (PrefabsContainer.instance.PauseMenu);
		HUDMenu.Share.HideJoystick();
	}

   
}
