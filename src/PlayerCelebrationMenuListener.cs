using UnityEngine;

public class PlayerCelebrationMenuListener : MonoBehaviour {

	// Use this for initialization
	void Start () {
        // The final dialog is not created in sudden death.
        if (MenuManager.state == MenuManager.MenuState.SUDDEN_DEATH_MENU)
        {
            return;
        }
        Instantiate(Resources.Load("SubMenus/wcFinalDialog"));
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void backButtonClicked()
    {
        ControllerScript.LoadMainMenuScene();
    }

}
