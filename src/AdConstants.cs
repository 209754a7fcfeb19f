using UnityEngine;

/// <summary>
/// Shared ad settings: the state AdController acts on next, and whether ads are still shown.
/// Buying remove-ads turns them off for good (kept in PlayerPrefs), banners included.
/// </summary>
public static class AdConstants
{
	public enum States { OnMainMenu, OnMoreGames, OnRewarded, OnPause, OnGameOver, OnBecomeActive }

	public static States currentState = States.OnMainMenu;

	// True until the first match of the session starts; the main menu shows no ad before that.
	public static bool isfirstTime = true;

	public static string packageName = "com.example.wrestling";

	// 1 shows the banner during a match.
	public static int shouldBannerShowInMatch = 1;

	public static bool shouldDisplayAds()
	{
		return PlayerPrefs.GetInt("AdsRemoved", 0) == 0;
	}

	public static void disableAds()
	{
		PlayerPrefs.SetInt("AdsRemoved", 1);
		PlayerPrefs.Save();
	}
}
