using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Analytics;

/// <summary>
/// Sends the menus' ad events to Unity Analytics.
/// </summary>
public class AnalyticsManager : GenericSingletonClass<AnalyticsManager>
{
	public enum rewardedstate { FREE_COINS }

	public void moregames()
	{
		Analytics.CustomEvent("moregames");
	}

	// level and item are -1 when the video is not tied to one (free coins).
	public void rewarded_watch(rewardedstate state, int level, int item)
	{
		Analytics.CustomEvent("rewarded_watch", new Dictionary<string, object>
		{
			{ "state", state.ToString() },
			{ "level", level },
			{ "item", item }
		});
	}
}
