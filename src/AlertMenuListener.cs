/*
 * Runs one alert window. UIManager fills in its texts, callbacks and status, then calls
 * ShowButtons to show one of three panels and place the buttons. The OK and cancel handlers run
 * their callback and then remove the window. Rate tints the star images. WatchVideo asks the ad
 * controller for a rewarded video and waits for one of two static AdController events. A reward
 * adds 30 coins, and either outcome opens a new alert.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;
using System;

public class AlertMenuListener : MonoBehaviour
{
    public enum AlertStatus { alertMenu, RateusMenu, RemoveAdsMenu };

    [Header("Rate us Menu")]
    public GameObject alertContainer;
    public GameObject rateUsContainer;
    public GameObject removeAdsContainer;
    public Image[] starsImage;

    public AlertStatus alertStatus = AlertStatus.alertMenu;

    [Header("Information")]
    public TextMeshProUGUI TM_Title;
    public TextMeshProUGUI TM_Body;

    [Header("Buttons")]
    public RectTransform okButton;
    public RectTransform adsButton;

    [Header("Locations - When using the single button")]
    public RectTransform okButtonPosition_Single;

    [Header("Locations - When using the 2 buttons")]
    public RectTransform okButtonPos_Double;
    public RectTransform adsButtonPos_Double;

    [Header("Events")]
    public Action okEvent;
    public Action cancelEvent;

    private bool isAlert = false;
    private bool isRateUs = false;
    private bool isRemoveAds = false;

    public void ShowTexts(string title, string body)
    {
        TM_Title.text = title;
        TM_Body.text = body;
    }

    public void OkButton()
    {
        if (okEvent != null)
            okEvent();

        // The callback runs first. Destroy takes effect at the end of the frame, so the callback
        // can still read this component.
        Destroy(gameObject);
    }

    public void CancelButton()
    {
        if (cancelEvent != null)
            cancelEvent();

        Destroy(gameObject);
    }

    public void ShowButtons(bool useOkButton, bool useAdsButton)
    {
        // Only one status can match, so exactly one of the three containers ends up active.
        isAlert = alertStatus == AlertStatus.alertMenu;
        isRateUs = alertStatus == AlertStatus.RateusMenu;
        isRemoveAds = alertStatus == AlertStatus.RemoveAdsMenu;

        alertContainer.SetActive(isAlert);
        rateUsContainer.SetActive(isRateUs);
        removeAdsContainer.SetActive(isRemoveAds);

        // The two-button layout copies positions from the marker RectTransforms. The single layout
        // moves OK to its own marker and hides the ads button.
        if (useAdsButton)
        {
            okButton.anchoredPosition = okButtonPos_Double.anchoredPosition;
            adsButton.anchoredPosition = adsButtonPos_Double.anchoredPosition;
        }
        else
        {
            okButton.anchoredPosition = okButtonPosition_Single.anchoredPosition;
            adsButton.gameObject.SetActive(false);
        }
    }

    public void Rate(int stars)
    {
        // Every star is reset before the first stars are lit. For example, Rate(3) with five
        // images gives three white stars and two black.
        for(int i = 0; i < starsImage.Length; i += 1)
            starsImage[i].color = Color.black;

        for (int i = 0; i < stars; i += 1)
            starsImage[i].color = Color.white;
    }

    public void WatchVideo()
    {
		if(PrefabsContainer.instance.AdController != null)
		{
			// Handlers subscribe only while a request is pending, once however often this is tapped;
			// each outcome removes both so a later video cannot reward twice.
			AdController.gaveRewardMethod -= RewardCoins;
			AdController.noRewardedVideoMethod -= NoVideoAvailable;
			AdController.gaveRewardMethod += RewardCoins;
			AdController.noRewardedVideoMethod += NoVideoAvailable;
			
			// The shared state is set before ChangeState is called on the controller held by
			// PrefabsContainer.
			AdConstants.currentState = AdConstants.States.OnRewarded;
			PrefabsContainer.instance.AdController.GetComponent<AdController>().ChangeState();
		}
    }

    void RewardCoins()
    {
        // Adds 30 to the stored total, so 200 coins become 230.
        PrefabsContainer.instance.gameConstants.updateCoins(PrefabsContainer.instance.gameConstants.getCoins() + 30);
        AdController.gaveRewardMethod -= RewardCoins;
        AdController.noRewardedVideoMethod -= NoVideoAvailable;

        Debug.Log("Reward given");
        // shouldOpenNew is true, so any open alert is replaced. useAdButton is false, so the
        // single-button layout is used. No callbacks are passed.
        UIManager.instance.OpenAlertMenu("Reward", "Collect Coins : " + 30, true, false, true, AlertMenuListener.AlertStatus.alertMenu, null, null);
    }

    void NoVideoAvailable()
    {
        AdController.gaveRewardMethod -= RewardCoins;
        AdController.noRewardedVideoMethod -= NoVideoAvailable;
        UIManager.instance.OpenAlertMenu("Sorry", "No video availabe at the moment. Please try again later", true, false, true, AlertMenuListener.AlertStatus.alertMenu, null, null);
    }
}
