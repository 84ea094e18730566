// Stand-in for the Vungle SDK's Unity plugin: init, per-placement load and play, static events.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace VungleSDK
{
    public class AdFinishedEventArgs : EventArgs
    {
        public bool WasCallToActionClicked { get; set; }
        public bool IsCompletedView { get; set; }
    }

    public static class Vungle
    {
        private static HashSet<string> loaded = new HashSet<string>();

        public static event Action<string> onAdStartedEvent;
        public static event Action<string, AdFinishedEventArgs> onAdFinishedEvent;
        public static event Action<string, bool> adPlayableEvent;
        public static event Action<string> onLogEvent;
        public static event Action onInitializeEvent;

        public static void init(string appId, string[] placements)
        {
            Debug.Log("[Vungle] init " + appId + " placements " + string.Join(", ", placements));
            Host.Post(() => onInitializeEvent?.Invoke());
        }

        public static void loadAd(string placementId)
        {
            AdViewer.Load("Vungle", "rewarded video", placementId,
                () => { loaded.Add(placementId); adPlayableEvent?.Invoke(placementId, true); },
                error => { onLogEvent?.Invoke(error); adPlayableEvent?.Invoke(placementId, false); });
        }

        public static bool isAdvertAvailable(string placementId)
        {
            return placementId != null && loaded.Contains(placementId);
        }

        public static void playAd(string placementId)
        {
            bool completed = false;
            bool available = isAdvertAvailable(placementId);
            if (available)
                Host.Post(() => onAdStartedEvent?.Invoke(placementId));
            if (AdViewer.Show("Vungle", "rewarded video", placementId, available,
                () => completed = true,
                () => onAdFinishedEvent?.Invoke(placementId, new AdFinishedEventArgs { IsCompletedView = completed })))
                loaded.Remove(placementId);
        }
    }
}
