/*
 * Runs the end-of-match screen. Awake hides the gameplay HUD and picks a random entrance mode.
 * Start settles the result once: on a win it advances the rumble episode, unlocks the next map
 * level or records the belt champion, and pays the win coins. In daily challenges it also pays or
 * zeroes a cash bonus. The buttons reset rumble counters and either return to the main menu,
 * settling clash results first, or reload gameplay. A rewarded video pays 20 coins through
 * AdController events that are subscribed only while a video is pending.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Monetization;
using System;
public class QuickMatchEndMenuManager : MonoBehaviour {

    public Text coinLabel;
    public Text winBonusLabel;
    public Text bonusLabel;
    public Image replayThumbnail;

    private Texture2D everyplayTexture;

    public GameObject replayButton;

    public GameObject bonusWidget;

    void Awake()
    {
        if (GameObject.FindGameObjectWithTag("HUD") != null)
        {
            GameObject.FindGameObjectWithTag("HUD").SetActive(false);
        }

        // Random.Range with int bounds excludes the upper bound, so the mode is one of the first
        // three enum values (0, 1 or 2).
        PrefabsContainer.instance.gameConstants.entranceMode = (GameConstants.EntranceModes)(UnityEngine.Random.Range(0, 3));
    }

    /// <summary>
    /// A clash match is recorded as won or lost only through the resume and end-match buttons.
    /// Restart does not record it.
    /// </summary>
    void checkMoneyIntheBankMode()
    {
        if (PrefabsContainer.instance.gameConstants.mode == GameConstants.GameMode.CLASHMODE)
        {
            if (PrefabsContainer.instance.gameConstants.winner == ManagerConstants.Winner.PLAYER)
            {
                ClashConstants.winClashMatch();
            }
            else
            {
                ClashConstants.looseClashMatch();
            }
        }
    }

    void Start()
    {
        PrefabsContainer.instance.gameConstants.recordAMatchComplete();//Analytics.
        if (PrefabsContainer.instance.gameConstants.winner == ManagerConstants.Winner.PLAYER)
        {
            // The episode advances only while it has not passed the total and the player was on
            // the current episode or later. With a total of 5, current 4 and selected 4, a win
            // moves it to 5. A further win goes to 6 and is clamped back to 5.
            if (PrefabsContainer.instance.gameConstants.RumbleEpisodeNumber <= PrefabsContainer.instance.gameConstants.TotalRumbleEpisodeNumber && PrefabsContainer.instance.gameConstants.selectedRumbleEpisode >= PrefabsContainer.instance.gameConstants.RumbleEpisodeNumber)
            {
                PrefabsContainer.instance.gameConstants.RumbleEpisodeNumber++;
                if (PrefabsContainer.instance.gameConstants.RumbleEpisodeNumber >= PrefabsContainer.instance.gameConstants.TotalRumbleEpisodeNumber)
                    PrefabsContainer.instance.gameConstants.RumbleEpisodeNumber = PrefabsContainer.instance.gameConstants.TotalRumbleEpisodeNumber;
                
                PrefabsContainer.instance.gameConstants.rumbleEpisodeAndInRumbleLevel();
            }
            ManagerConstants.winner = ManagerConstants.Winner.PLAYER;
            winBonusLabel.text = "reward";
            PrefabsContainer.instance.gameConstants.recordAMatchWon();//Analytics.
            if (PrefabsContainer.instance.gameConstants.mode == GameConstants.GameMode.MAP_MATCH && !PrefabsContainer.instance.gameConstants.isPlayingRumbleGame)
            {
                MapManager.UnlockLevel(PrefabsContainer.instance.gameConstants.MapLevelNo + 1);
                PrefabsContainer.instance.gameConstants.SetLevels_ForSelectedPlayer(PrefabsContainer.instance.gameConstants.MapLevelNo);
            }
            else if (PrefabsContainer.instance.gameConstants.mode == GameConstants.GameMode.BELT_MATCH)
                PrefabsContainer.instance.gameConstants.SetChampionPlayer(PrefabsContainer.instance.gameConstants.GetSelectedPlayer(0));
            PrefabsContainer.instance.gameConstants.updateCoins(PrefabsContainer.instance.gameConstants.getCoins() + PrefabsContainer.instance.gameConstants.CoinsEarnQuickMatchWin);
            coinLabel.text = PrefabsContainer.instance.gameConstants.CoinsEarnQuickMatchWin.ToString();
            if (PrefabsContainer.instance.gameConstants.mode == GameConstants.GameMode.DAILY_CHALLENGE)
            {
                bonusLabel.text = string.Empty + CashScript.instance.cashValue;
                PrefabsContainer.instance.gameConstants.updateCoins(PrefabsContainer.instance.gameConstants.getCoins() + CashScript.instance.cashValue);
            }
            else
            {
                bonusWidget.SetActive(false);
            }
        }
        else
        {
            ManagerConstants.winner = ManagerConstants.Winner.AI;
            coinLabel.text = "0";
            winBonusLabel.text = "match loss";
            if (PrefabsContainer.instance.gameConstants.mode == GameConstants.GameMode.DAILY_CHALLENGE)
            {
                // On a daily-challenge loss, the cash bonus is zeroed first, so the coin update
                // below adds nothing.
                CashScript.instance.cashValue = 0;
                bonusLabel.text = string.Empty + CashScript.instance.cashValue;
                PrefabsContainer.instance.gameConstants.updateCoins(PrefabsContainer.instance.gameConstants.getCoins() + CashScript.instance.cashValue);
            }
            else
            {
                bonusWidget.SetActive(false);
            }
        }


        ControllerScript.displayRateUsDialog();
        PrefabsContainer.instance.gameConstants.isGameStarted = false;// game has ended

    }

    public void ResumeButtonClicked()
    {
        PrefabsContainer.instance.gameConstants.entranceMode = GameConstants.EntranceModes.Car;
        PrefabsContainer.instance.gameConstants.TotalKilledInRumble = 0;
        PrefabsContainer.instance.gameConstants.rumbleEnemyFighterCount = 0;
        PrefabsContainer.instance.gameConstants.RemoveAllCombos();
        // This state is kept only outside clash and map modes. Those modes overwrite it below with
        // their own menu.
        MenuManager.state = MenuManager.MenuState.LINEUP_MENU;
        checkMoneyIntheBankMode();
        ControllerScript.LoadMainMenuScene();
        // The main menu reopens the clash or map screen (MainMenuListener.CheckAndOpenMenu).
        PrefabsContainer.instance.gameConstants.shouldCheckBetweenMenus = true;
        if (PrefabsContainer.instance.gameConstants.mode == GameConstants.GameMode.CLASHMODE)
            MenuManager.state = MenuManager.MenuState.CLASH_MENU;
        else
            if (PrefabsContainer.instance.gameConstants.mode == GameConstants.GameMode.MAP_MATCH)
            MenuManager.state = MenuManager.MenuState.MAP_MENU;
        // Destroying the root removes the whole end-screen hierarchy, not just this component's
        // object.
        Destroy(transform.root.gameObject);
        MainMenuListener.isNextOnGameOver = true;

    }

    public void EndMatchButtonClicked()
    {
        PrefabsContainer.instance.gameConstants.entranceMode = GameConstants.EntranceModes.Car;
        PrefabsContainer.instance.gameConstants.TotalKilledInRumble = 0;
        PrefabsContainer.instance.gameConstants.rumbleEnemyFighterCount = 0;
        checkMoneyIntheBankMode();
        QuitMatch();

    }

    public void RestartButtonClicked()
    {
        PrefabsContainer.instance.gameConstants.entranceMode = GameConstants.EntranceModes.Car;
        PrefabsContainer.instance.gameConstants.TotalKilledInRumble = 0;
        PrefabsContainer.instance.gameConstants.rumbleEnemyFighterCount = 0;
        // Restart keeps the combos and the clash result, unlike the two main-menu paths.
        ControllerScript.LoadGamePlayScene();
    }

    void restartNow()
    {
    }

    public void MoreGamesButtonCLicked()
    {
        GameObject ui = GameObject.FindGameObjectWithTag("UI");
        if (ui != null)
        {
            AdConstants.currentState = AdConstants.States.OnMoreGames;
            ui.GetComponent<AdController>().ChangeState();
        }
        AnalyticsManager.Instance.moregames();
    }

    void QuitMatch()
    {
        MenuManager.state = MenuManager.MenuState.MAIN_MENU;
        // Combos are cleared before going back to the main menu, as on the resume path.
        PrefabsContainer.instance.gameConstants.RemoveAllCombos();
        ControllerScript.LoadMainMenuScene();
        Destroy(transform.root.gameObject);
    }

    void AlertDialogConfirmButtonClicked()
    {
        Debug.Log("onclick Event recieved in button listener");
        QuitMatch();
    }

    void OnDestroy()
    {
        // A video still pending when the screen goes must not reward or alert through it.
        AdController.gaveRewardMethod -= GaveReward;
        AdController.noRewardedVideoMethod -= OpenAlert;
    }

    public void showRecording()
    {
    }

    public void Watch_Video()
    {
        //rewarded video for 20 coins
        PrefabsContainer.instance.gameConstants.rewardCurrentState = GameConstants.AdRewardStates.MatchEnd;
        // The handlers are subscribed even when no UI object is found, so they stay until a
        // callback or OnDestroy removes them.
        GameObject ui = GameObject.FindGameObjectWithTag("UI");
        // Each handler is subscribed once however often this is tapped, and removed by whichever
        // callback fires, so neither stays subscribed after one outcome.
        AdController.gaveRewardMethod -= GaveReward;
        AdController.noRewardedVideoMethod -= OpenAlert;
        AdController.gaveRewardMethod += GaveReward;
        AdController.noRewardedVideoMethod += OpenAlert;
        if (ui != null)
        {
            AdConstants.currentState = AdConstants.States.OnRewarded;
            ui.GetComponent<AdController>().ChangeState();
        }
        
        AnalyticsManager.Instance.rewarded_watch(AnalyticsManager.rewardedstate.FREE_COINS, -1, -1);
    }
    /// <summary>
    /// Adds a flat 20 coins and then drops both subscriptions, so one video pays out once.
    /// </summary>
    public void GaveReward()
    {
        PrefabsContainer.instance.gameConstants.updateCoins(PrefabsContainer.instance.gameConstants.getCoins() + 20);
        AdController.gaveRewardMethod -= GaveReward;
        AdController.noRewardedVideoMethod -= OpenAlert;
    }
    public void OpenAlert()
    {
        // These static dialog settings are filled in before the alert prefab is created.
        AlertDialogManager.descriptionText = "No Video Available at this moment";
        AlertDialogManager.enableCloseButton = true;
        AlertDialogManager.shouldShowCoinWidget = false;
        Instantiate(PrefabsContainer.instance.AlertDialogue);
        AdController.gaveRewardMethod -= GaveReward;
        AdController.noRewardedVideoMethod -= OpenAlert;
    }
}
