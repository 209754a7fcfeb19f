using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.Monetization;

/// <summary>
/// On the object tagged "UI": shows the ad that AdConstants.currentState calls for. A rewarded
/// request ends in exactly one of the two static events.
/// </summary>
public class AdController : MonoBehaviour
{
	public delegate void RewardEvent();
	public static event RewardEvent gaveRewardMethod;
	public static event RewardEvent noRewardedVideoMethod;

	const string interstitialPlacement = "video";
	const string rewardedPlacement = "rewardedVideo";
	const string bannerPlacement = "banner";
	const string moreGamesURL = "https://play.google.com/store/apps/developer?id=EXAMPLE_DEVELOPER";

	public void ChangeState()
	{
		switch (AdConstants.currentState)
		{
		case AdConstants.States.OnMoreGames:
			Application.OpenURL(moreGamesURL);
			break;
		case AdConstants.States.OnRewarded:
			if (Monetization.IsReady(rewardedPlacement))
				Monetization.Show(rewardedPlacement, RewardedVideoEnded);
			else if (noRewardedVideoMethod != null)
				noRewardedVideoMethod();
			break;
		default:
			// OnMainMenu, OnPause, OnGameOver and OnBecomeActive all show an interstitial.
			if (AdConstants.shouldDisplayAds() && Monetization.IsReady(interstitialPlacement))
				Monetization.Show(interstitialPlacement, null);
			break;
		}
	}

	void RewardedVideoEnded(ShowResult result)
	{
		if (result == ShowResult.Finished)
		{
			if (gaveRewardMethod != null)
				gaveRewardMethod();
		}
		else if (noRewardedVideoMethod != null)
			noRewardedVideoMethod();
	}

	public void ShowBannerAd()
	{
		if (AdConstants.shouldDisplayAds())
			Advertisement.Banner.Show(bannerPlacement);
	}

	public void HideBannerAd()
	{
		Advertisement.Banner.Hide();
	}
}
