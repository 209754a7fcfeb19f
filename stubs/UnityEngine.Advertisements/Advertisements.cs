// Stands in for the Unity Ads plug-in (UnityEngine.Advertisements banners, UnityEngine.Monetization
// placements) behind AdController: there is no ad network, so no video is ever ready and none
// rewards, unless a test sets Monetization.TestVideoReady. Each request prints a line.
using System;

namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
        public static class Banner
        {
            public static void Show(string placementId) => Debug.Log("[ads] banner shown: " + placementId);
            public static void Hide() => Debug.Log("[ads] banner hidden");
        }
    }
}

namespace UnityEngine.Monetization
{
    public enum ShowResult { Finished, Failed }

    public static class Monetization
    {
        /// <summary>For tests only: while true every placement has a video ready, and it plays to
        /// the end. Nothing in the game or the host sets it.</summary>
        public static bool TestVideoReady { get; set; }

        public static bool IsReady(string placementId) => TestVideoReady;

        /// <summary>Plays the placement's video at once and reports how it ended.</summary>
        public static void Show(string placementId, Action<ShowResult> resultCallback)
        {
            ShowResult result = IsReady(placementId) ? ShowResult.Finished : ShowResult.Failed;
            Debug.Log("[ads] " + placementId + ": " + result);
            resultCallback?.Invoke(result);
        }
    }
}
