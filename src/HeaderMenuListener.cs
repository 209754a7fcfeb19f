/*
 * Drives the menu header bar. On Start it loads the selected team into ControllerScript.team1 and
 * shows the coin count and player name taken from PrefabsContainer's GameConstants. Its button
 * handlers toggle sound, open the settings or profile menus, and return to the main menu. The
 * cached gameConstants field is set only at the end of Start, so gameSoundOnOff depends on Start
 * having run.
 */
using UnityEngine;
using UnityEngine.UI;
using Claim;

public class HeaderMenuListener : MonoBehaviour
{
    GameConstants gameConstants;

    public Text coinsLabel;
    public Text playerName;
    public Image ownFace1, ownFace2;
    public Sprite[] sp_player;

    [Header("Sound")]
    public GameObject soundButton;
    public Sprite sp_soundon;
    public Sprite sp_soundoff;
    

        

  

    void Start()
    {
        PrefabsContainer.instance.gameConstants.loadMySelectedTeam();
        ControllerScript.team1 = PrefabsContainer.instance.gameConstants.mySelectedTeam;

        updateCoins();
        coinsLabel.text = "" + PrefabsContainer.instance.gameConstants.getCoins();

        // The name is shown in the InputField that is the label's parent, not in the label itself.
        playerName.transform.parent.GetComponent<InputField>().text = PrefabsContainer.instance.gameConstants.getPlayerName();

        gameConstants = PrefabsContainer.instance.gameConstants;
    }
    


    public void gameSoundOnOff()
    {
        // The sprite on screen is the only record of the sound state here: if it shows sp_soundon,
        // sound counts as on, so a tap switches it off and tells GameConstants.
        if (soundButton.GetComponent<Image>().sprite == sp_soundon)
        {
            soundButton.GetComponent<Image>().sprite = sp_soundoff;
            soundButton.GetComponent<Button>().image.sprite = sp_soundoff;
            gameConstants.ToggleSound(false);
        }
        else
        {
            soundButton.GetComponent<Image>().sprite = sp_soundon;
            soundButton.GetComponent<Button>().image.sprite = sp_soundon;
            gameConstants.ToggleSound(true);
        }
    }

    public void HidePlayerName()
    {
       
    }

    public void ShowPlayerName()
    {
        playerName.transform.parent.gameObject.SetActive(true);
    }

    public void SubmitMyName()
    {
        
        // name is the inherited Object.name, so this also renames the GameObject before the text
        // is stored under the playerName key.
        name = playerName.text;
        PlayerPrefs.SetString("playerName", name);
    }

    public void changeMyName()
    {
    }

    public void updateCoins()
    {
        coinsLabel.text = "" + PrefabsContainer.instance.gameConstants.getCoins();
        playerName.transform.parent.GetComponent<InputField>().text = PrefabsContainer.instance.gameConstants.getPlayerName();
    }
    public void settingsButtonClicked()
    {
        Instantiate(PrefabsContainer.instance.SettingsMenu);
    }
    public void addCoinsButtonClicked()
    {
        if (GameObject.FindGameObjectWithTag("StoreMenu") == null)
        {
           
        }
        showRewardedVideo();
    }
    public void showRewardedVideo()
    {

    }
    public void updateProfileButtonClicked()
    {
        Instantiate(PrefabsContainer.instance.PlayerProfileMenu);
    }
    public void homeButtonClicked()
    {
        if (MenuManager.state!=MenuManager.MenuState.MAIN_MENU)
        {
		    // The state is set before the scene loads, so further taps do nothing while the main
		    // menu is showing.
		    MenuManager.state = MenuManager.MenuState.MAIN_MENU;
		    ControllerScript.LoadMainMenuScene();
        }
    }

    public void enableHomeButton()
    {
    }
    public void disableHomeButton()
    {
    }

    public void enableSettingButton()
    {
    }
    public void disableSettingButton()
    {
    }

    public void moreGamesButtonClicked()
    {
    }
}
