// Stand-in for Unity Ads (UnityEngine.Advertisements): initialize, readiness by placement, show with a result.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult
    {
        Failed,
        Skipped,
        Finished
    }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback { get; set; }
    }

    public static class Advertisement
    {
        private static bool initialized;
        private static bool showing;

        public static void Initialize(string gameId)
        {
            Debug.Log("[UnityAds] initialize " + gameId);
            Host.Post(() => initialized = true);
        }

        /// <summary>True once initialized, for any non-empty placement, except while an ad is playing.</summary>
        public static bool IsReady(string placementId)
        {
            // Real Unity Ads also answers false for a placement that is not set up for the game or
            // has no ad ready; this stub checks only that the placement id is not empty.
            return initialized && !showing && !string.IsNullOrEmpty(placementId);
        }

        public static void Show(string placementId, ShowOptions showOptions)
        {
            bool finished = false;
            if (AdViewer.Show("UnityAds", "rewarded video", placementId, IsReady(placementId),
                () => finished = true,
                () =>
                {
                    showing = false;
                    showOptions?.resultCallback?.Invoke(finished ? ShowResult.Finished : ShowResult.Skipped);
                }))
                showing = true;
        }
    }
}
