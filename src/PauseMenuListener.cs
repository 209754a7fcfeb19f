/*
 * Runs the pause menu: on start it stops time, moves the ad controller into its pause state and
 * shows a banner, and its buttons resume, restart, quit or request a rewarded video. Quitting goes
 * through the shared alert dialog, whose static confirm event is hooked so that QuitMatchConfirm
 * picks an end screen by game mode. Reward and no-video callbacks are static AdController events,
 * so each handler unsubscribes itself and OnDestroy removes all three.
 */
using UnityEngine;

using UnityEngine.UI;

public class PauseMenuListener : MonoBehaviour
{
	public GameObject pauseBody;

	// Use this for initialization
	void Start()
	{
		// The UI object is null-checked, so pausing still stops time in a scene without the tagged
		// UI object.
		GameObject ui = GameObject.FindGameObjectWithTag("UI");
		if (ui != null)
		{
			AdConstants.currentState = AdConstants.States.OnPause;
			GameObject.FindGameObjectWithTag("UI").GetComponent<AdController>().ChangeState();
		}
		Time.timeScale = 0.0f;
		if (ui != null)
			ui.GetComponent<AdController>().ShowBannerAd();

	}

    private void OnDisable()
    {
        GameObject ui = GameObject.FindGameObjectWithTag("UI");
        if (ui != null)
            ui.GetComponent<AdController>().HideBannerAd();
    }

	/// <summary>
	/// Awake runs before Start, so the crowd audio is swapped for the menu track as soon as the
	/// menu is instantiated.
	/// </summary>
	void Awake()
	{
		AudioManager.instance.StopSound("Crowd");
		AudioManager.instance.PlaySound("Gameplay");
	}

	public void ResumeButtonClicked()
	{
		AudioManager.instance.PlaySound("Crowd");
		AudioManager.instance.StopSound("Gameplay");
		// Time is restored before the menu goes, since Start set timeScale to zero.
		Time.timeScale = 1.0f;
		HUDMenu.Share.ShowJoystick();
		Destroy(gameObject);
	}

	public void EndMatchButtonClicked()
	{
		// Subscribes before the dialog exists; the dialog's close button clears the event, and
		// OnDestroy removes this handler if the menu goes first.
		AlertDialogManager.AlertDialogConfirmButtonClicked += AlertDialogConfirmButtonClicked;

		AlertDialogManager.descriptionText = "Quitting match will result in loss of match?";
		AlertDialogManager.enableCloseButton = true;
        AlertDialogManager.shouldShowCoinWidget = false;
		Instantiate(PrefabsContainer.instance.AlertDialogue);
		MenuManager.state = MenuManager.MenuState.MAIN_MENU;
	}

	public void RestartButtonClicked()
	{
		// timeScale persists across scene loads, so it is reset before reloading gameplay.
		Time.timeScale = 1.0f;
		ControllerScript.LoadGamePlayScene();
	}

	void QuitMatchConfirm()
	{
		PrefabsContainer.instance.gameConstants.winner = ManagerConstants.Winner.AI;
		// Each mode opens its own end screen with the AI as winner; the map, belt, clash and the
		// other modes share the quick-match one.
		if (PrefabsContainer.instance.gameConstants.mode == GameConstants.GameMode.QUICK_MATCH || PrefabsContainer.instance.gameConstants.mode == GameConstants.GameMode.DAILY_CHALLENGE)
		{
			Instantiate(PrefabsContainer.instance.QuickMatchEndMenuManager);
		}

		else if (PrefabsContainer.instance.gameConstants.mode == GameConstants.GameMode.TOURNAMENT)
		{
			Instantiate(Resources.Load("SubMenus/KOMatchEndMenuManager"));
		}

		else if (PrefabsContainer.instance.gameConstants.mode == GameConstants.GameMode.WORLDCUP)
		{
			Instantiate(Resources.Load("SubMenus/WCMatchEndMenuManager"));
		}

		else if (PrefabsContainer.instance.gameConstants.mode == GameConstants.GameMode.SUDDEN_DEATH)
		{
			Instantiate(Resources.Load("SubMenus/KOMatchEndMenuManager"));
		}
        else
        {
            Instantiate(PrefabsContainer.instance.QuickMatchEndMenuManager);
        }
        // Calling OnDestroy directly unsubscribes at once; Unity calls it again on destruction,
        // and removing an absent handler does nothing.
        OnDestroy();
		Destroy(gameObject);
	}

    void AlertDialogConfirmButtonClicked()
    {
        QuitMatchConfirm();
    }
    
    private void OnDestroy()
    {
        AlertDialogManager.AlertDialogConfirmButtonClicked -= AlertDialogConfirmButtonClicked;
        AdController.gaveRewardMethod -= GaveReward;
        AdController.noRewardedVideoMethod -= OpenAlert;
    }
	
	public void MoreGamesButtonClicked()
	{
		GameObject ui = GameObject.FindGameObjectWithTag("UI");
		if (ui != null)
		{
			AdConstants.currentState = AdConstants.States.OnMoreGames;
			ui.GetComponent<AdController>().ChangeState();
		}
		GenericSingletonClass<AnalyticsManager>.Instance.moregames();
	}

	public void WatchVideo()
	{
		PrefabsContainer.instance.gameConstants.rewardCurrentState = GameConstants.AdRewardStates.Pause;
		GameObject ui = GameObject.FindGameObjectWithTag("UI");
		// Each handler is subscribed once however often this is tapped; both are removed by whichever
		// callback fires first, so one watch gives at most one 20-coin reward.
		AdController.gaveRewardMethod -= GaveReward;
		AdController.noRewardedVideoMethod -= OpenAlert;
		AdController.gaveRewardMethod += GaveReward;
		AdController.noRewardedVideoMethod += OpenAlert;
		if (ui != null)
		{
			AdConstants.currentState = AdConstants.States.OnRewarded;
			ui.GetComponent<AdController>().ChangeState();
		}
		GenericSingletonClass<AnalyticsManager>.Instance.rewarded_watch(AnalyticsManager.rewardedstate.FREE_COINS, -1, -1);
	}

	public void GaveReward()
	{
		// Adds 20 coins to the stored total, then unsubscribes both handlers so a later ad
		// callback cannot reward this menu again.
		PrefabsContainer.instance.gameConstants.updateCoins(PrefabsContainer.instance.gameConstants.getCoins() + 20);
		AdController.gaveRewardMethod -= GaveReward;
		AdController.noRewardedVideoMethod -= OpenAlert;
	}

	public void OpenAlert()
	{
		AlertDialogManager.descriptionText = "No Video Available at this moment";
		AlertDialogManager.enableCloseButton = true;
        AlertDialogManager.shouldShowCoinWidget = false;
		Instantiate(PrefabsContainer.instance.AlertDialogue);
		AdController.gaveRewardMethod -= GaveReward;
		AdController.noRewardedVideoMethod -= OpenAlert;
	}

	public void RemoveAds()
	{
		// Buys the first non-consumable product, with AdsRemoved as the callback that turns ads
		// off.
		Purchaser.Instance.BuyProductID(Purchaser.Instance.InAppIds_NonConsumable[0], AdsRemoved);
	}

    public void AdsRemoved()
    {
        AdConstants.disableAds();
    }
}
