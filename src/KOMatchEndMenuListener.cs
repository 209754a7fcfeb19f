/*
 * Runs the end-of-match result screen. Start fills in both sides' names and avatars and the
 * lowercased result text. When the player won, it may show a rate prompt and move the rumble
 * episode progress forward. It then requests the game-over ad. showGameOverAd switches the shared
 * ad state and, half a second later, offers a remove-ads dialog if ads should be displayed. The
 * button handlers set Time.timeScale back to 1 before reloading gameplay or spawning the next
 * menu.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Monetization;
using System;

public class KOMatchEndMenuListener : MonoBehaviour

{
    public Text ownTeamLabel;
    public Text otherTeamLabel;
    public Image ownTeamSprite;
    public Image otherTeamSprite;
    public Text results;
    public GameObject continueButton;
    /// <summary>
    /// Set by Updater once the progress bar fills, and cleared again by showGameOverAd, so each
    /// fill requests the ad once.
    /// </summary>
    bool showAd;
    public Image adProgressBar;


    /// <summary>
    /// Start runs after Awake and turns the continue button straight back on, so this hidden state
    /// lasts only until then.
    /// </summary>
    void Awake()
    {
        adProgressBar.fillAmount = 0;
        continueButton.SetActive(false);
    }

    void showGameOverAd()
    {
        // The ad state changes only when an object tagged "UI" exists, but the remove-ads dialog
        // is scheduled either way.
        GameObject uiObject = GameObject.FindGameObjectWithTag("UI");
        if (uiObject != null)
        {
            AdConstants.currentState = AdConstants.States.OnGameOver;
            GameObject.FindGameObjectWithTag("UI").GetComponent<AdController>().ChangeState();
        }
        showAd = false;
        // Invoke counts scaled time, so with Time.timeScale at 0 the dialog waits until time
        // resumes.
        Invoke("displayRemoveAdDialog", 0.5f);

    }

    void displayRemoveAdDialog()
    {
        if (AdConstants.shouldDisplayAds())
        {
            Instantiate(PrefabsContainer.instance.removeAdsMenu);
        }
    }



    /// <summary>
    /// The bar grows by each frame's delta time, so it fills from 0 to 1 in about one second. At 60
    /// fps that is roughly 60 calls of 0.0167. Because fillAmount then stays at 1, the ad branch
    /// runs only once after showAd is cleared.
    /// </summary>
    void Updater()
    {
        if (!showAd)
        {
            if (adProgressBar.fillAmount < 1)
            {
                adProgressBar.fillAmount += Time.deltaTime;
                if (adProgressBar.fillAmount >= 1)
                {
                    showAd = true;
                }
            }
        }
        if (showAd)
        {
            showGameOverAd();
            continueButton.SetActive(true);
        }
    }




    // Use this for initialization
    void Start()
    {
        continueButton.SetActive(true);
           
        ownTeamLabel.text = PrefabsContainer.instance.gameConstants.getPlayerName();
        otherTeamLabel.text = ControllerScript.getPlayerNameInt(ControllerScript.team2);
       
        ownTeamSprite.sprite = PrefabsContainer.instance.playerAvatars[ControllerScript.team1];
        otherTeamSprite.sprite = PrefabsContainer.instance.playerAvatars[ControllerScript.team2];

        results.text = "Result: " + LevelManager.instance.matchResults.ToLower();


            // Progress and the rate prompt apply only to a player win.
            if (PrefabsContainer.instance.gameConstants.winner == ManagerConstants.Winner.PLAYER)
            {
                // A stored "rateus" of 0, which is also the value when the key is missing, shows
                // the rate dialog.
                if (PlayerPrefs.GetInt("rateus") == 0)
                {
                    Instantiate(PrefabsContainer.instance.RateUsDialogue);
                }
                if (PrefabsContainer.instance.gameConstants.RumbleEpisodeNumber <= PrefabsContainer.instance.gameConstants.TotalRumbleEpisodeNumber)
                {
                    // Replaying an earlier episode does not advance progress. For example, with
                    // RumbleEpisodeNumber 3, a selected episode of 2 is skipped and a selected
                    // episode of 3 advances.
                    if (PrefabsContainer.instance.gameConstants.selectedRumbleEpisode >= PrefabsContainer.instance.gameConstants.RumbleEpisodeNumber) {
                                                
                        // The number reported is the one before the increment. Episodes below 10
                        // report LEVEL_ENDED and the rest report HIGH_LEVEL_ENDED.
                        if(PrefabsContainer.instance.gameConstants.RumbleEpisodeNumber < 10)
                            LevelManager.instance.LevelStatus(LevelManager.levelState.LEVEL_ENDED,PrefabsContainer.instance.gameConstants.RumbleEpisodeNumber);
						else
							LevelManager.instance.LevelStatus(LevelManager.levelState.HIGH_LEVEL_ENDED,PrefabsContainer.instance.gameConstants.RumbleEpisodeNumber);
						
                        PrefabsContainer.instance.gameConstants.RumbleEpisodeNumber++;
						

                        // Clamps the episode count at the total. For example, with a total of 20,
                        // episode 20 becomes 21 and is set back to 20.
                        if (PrefabsContainer.instance.gameConstants.RumbleEpisodeNumber >= PrefabsContainer.instance.gameConstants.TotalRumbleEpisodeNumber)
                        {
                            PrefabsContainer.instance.gameConstants.RumbleEpisodeNumber = PrefabsContainer.instance.gameConstants.TotalRumbleEpisodeNumber;
                         
                        }
                        PrefabsContainer.instance.gameConstants.rumbleEpisodeAndInRumbleLevel();
                    }
                }
            } 

        // The ad is requested at the end of every Start, whatever the result.
        showGameOverAd();
    }
    public void restartButtonClicked()
    {
        // Time.timeScale persists across scene loads, so it is set back to 1 before leaving.
        Time.timeScale = 1;
        ControllerScript.LoadGamePlayScene();
    }
    public void tellFriendButtonClicked()
    {
    }
    public void QuitMatchButtonClicked()
    {
        Time.timeScale = 1;
        // The game mode picks the next menu. SUDDEN_DEATH and WORLDCUP load their menus from
        // Resources by path, and any mode matched by no branch only closes this menu.
        if (PrefabsContainer.instance.gameConstants.mode == GameConstants.GameMode.SUPERSTAR ||
            PrefabsContainer.instance.gameConstants.mode == GameConstants.GameMode.BELT_MATCH ||
            PrefabsContainer.instance.gameConstants.mode == GameConstants.GameMode.DAILY_CHALLENGE)
        {
            Instantiate(PrefabsContainer.instance.QuickMatchEndMenuManager);
        }
        else if (PrefabsContainer.instance.gameConstants.mode == GameConstants.GameMode.MAP_MATCH ||
          PrefabsContainer.instance.gameConstants.mode == GameConstants.GameMode.BELT_MATCH
          ||
          PrefabsContainer.instance.gameConstants.mode == GameConstants.GameMode.CLASHMODE)
        {
            Instantiate(PrefabsContainer.instance.QuickMatchEndMenuManager);
        }
        else if (PrefabsContainer.instance.gameConstants.mode == GameConstants.GameMode.SUDDEN_DEATH)
        {
            Instantiate( Resources.Load("SubMenus/KOMatchEndMenuManager"));
        }
		 else if (PrefabsContainer.instance.gameConstants.mode == GameConstants.GameMode.WORLDCUP)
        {
            Instantiate(Resources.Load("SubMenus/WCMatchEndMenuManager"));
        }
        // Destroying the root removes this whole menu hierarchy, including this component.
        Destroy(transform.root.gameObject);
    }

}
