/*
 * Runs a not-enough-coins dialog. Awake fills its labels from the static descriptionText and
 * GameConstants.neededCoins and bounces the body into view. Its buttons close the dialog, confirm
 * it, or ask AdController for a rewarded video. descriptionText must be set before the prefab is
 * instantiated, because Awake reads it only once. Each closing path destroys the whole root
 * object, not just this component.
 */
using UnityEngine;
using UnityEngine.UI;

public class InsufficientAmountDialogListener : MonoBehaviour
{
    public static string descriptionText;
    public static bool enableCloseButton;

    public Text descriptionLabel;
    public Text neededCoinsLabel;
    public GameObject closeButton;
    public GameObject alertBoxBody;

    private bool isRewardedVideoAvailable;

    public delegate void OnClickEvent();
    /// <summary>
    /// The event is static, so its subscribers outlive any one dialog: okButtonClicked invokes
    /// them, and closeButtonClicked drops them all without calling them.
    /// </summary>
    public static event OnClickEvent AlertDialogConfirmButtonClicked;

    void Awake()
    {
        descriptionLabel.text = descriptionText;
        neededCoinsLabel.text = "" + PrefabsContainer.instance.gameConstants.neededCoins;
        // ScaleFrom grows the body from zero to its set scale over 0.6 s and ignores timescale, so
        // the animation still plays while the game is paused.
        iTween.ScaleFrom(alertBoxBody, iTween.Hash("x", 0, "y", 0, "z", 0, "Time", 0.6f, "ignoretimescale", true, "EaseType", "easeOutBounce"));
    }

    public void closeButtonClicked()
    {
        AlertDialogConfirmButtonClicked = null;
        Destroy(transform.root.gameObject);
    }



    public void okButtonClicked()
    {
        AudioManager.instance.PlaySound("ButtonClick");
        Debug.Log("ok button taped on alertbox");
        if (AlertDialogConfirmButtonClicked != null)
        {
            AlertDialogConfirmButtonClicked();
        }
        Destroy(transform.root.gameObject);
    }

    public void storeMenuButtonClicked()
    {
        AudioManager.instance.PlaySound("ButtonClick");

        Destroy(transform.root.gameObject);
    }
    public void QuickBuyButtonClicked()
    {

        AudioManager.instance.PlaySound("ButtonClick");
        Destroy(transform.root.gameObject);
    }
    public void WatchVideoAdsClicked()
    {
        Debug.Log("Watch Video Ad");
        PrefabsContainer.instance.gameConstants.rewardCurrentState = GameConstants.AdRewardStates.Insufficient;

    }



    public void Watch_Video()
    {
        AudioManager.instance.PlaySound("ButtonClick");
        PrefabsContainer.instance.gameConstants.rewardCurrentState = GameConstants.AdRewardStates.Insufficient;
        // The object tagged UI carries the AdController. Without that object no ad is requested,
        // but the analytics call below still runs.
        GameObject adObject = GameObject.FindGameObjectWithTag("UI");
        if (adObject != null)
        {
            // Subscribed only when an ad is asked for, once however often this is tapped; each
            // handler removes both subscriptions, so whichever result arrives first detaches the pair.
            AdController.gaveRewardMethod -= GaveReward;
            AdController.noRewardedVideoMethod -= OpenAlert;
            AdController.gaveRewardMethod += GaveReward;
            AdController.noRewardedVideoMethod += OpenAlert;
            AdConstants.currentState = AdConstants.States.OnRewarded;
            adObject.GetComponent<AdController>().ChangeState();

        }
        GenericSingletonClass<AnalyticsManager>.Instance.rewarded_watch(AnalyticsManager.rewardedstate.FREE_COINS, -1, -1);
    }


    public void GaveReward()
    {
        // Adds a flat 20 coins, so a balance of 35 becomes 55.
        PrefabsContainer.instance.gameConstants.updateCoins(PrefabsContainer.instance.gameConstants.getCoins() + 20);
        AdController.gaveRewardMethod -= GaveReward;
        AdController.noRewardedVideoMethod -= OpenAlert;
    }


    public void OpenAlert()
    {
        // The fallback alert is configured through AlertDialogManager's statics, which are set
        // before Instantiate, just as this dialog's own statics are.
        AlertDialogManager.descriptionText = "No Video Available at this moment";
        AlertDialogManager.enableCloseButton = true;
        AlertDialogManager.shouldShowCoinWidget = false;
        Instantiate(PrefabsContainer.instance.AlertDialogue);
        AdController.gaveRewardMethod -= GaveReward;
        AdController.noRewardedVideoMethod -= OpenAlert;
    }
}
