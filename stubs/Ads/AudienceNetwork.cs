// Stand-in for the Facebook Audience Network SDK: interstitial, rewarded video and banner view.
using System;
using UnityEngine;

namespace AudienceNetwork
{
    public enum AdSize
    {
        BANNER_HEIGHT_50
    }

    public class InterstitialAd
    {
        private readonly string placementId;
        private bool loaded;

        public Action InterstitialAdDidLoad { get; set; }
        public Action<string> InterstitialAdDidFailWithError { get; set; }
        public Action InterstitialAdDidClose { get; set; }

        public InterstitialAd(string placementId) { this.placementId = placementId; }

        public void Register(GameObject gameObject) { }

        public void LoadAd()
        {
            AdViewer.Load("FAN", "interstitial", placementId,
                () => { loaded = true; InterstitialAdDidLoad?.Invoke(); },
                error => InterstitialAdDidFailWithError?.Invoke(error));
        }

        public void Show()
        {
            if (AdViewer.Show("FAN", "interstitial", placementId, loaded, null,
                () => InterstitialAdDidClose?.Invoke()))
                loaded = false;
        }

        public void Dispose() { Debug.Log("[FAN] dispose interstitial " + placementId); }
    }

    public class RewardedVideoAd
    {
        private readonly string placementId;
        private bool loaded;

        public Action RewardedVideoAdDidLoad { get; set; }
        public Action<string> RewardedVideoAdDidFailWithError { get; set; }
        public Action RewardedVideoAdDidClose { get; set; }
        public Action RewardedVideoAdComplete { get; set; }

        public RewardedVideoAd(string placementId) { this.placementId = placementId; }

        public void Register(GameObject gameObject) { }

        public void LoadAd()
        {
            AdViewer.Load("FAN", "rewarded video", placementId,
                () => { loaded = true; RewardedVideoAdDidLoad?.Invoke(); },
                error => RewardedVideoAdDidFailWithError?.Invoke(error));
        }

        public void Show()
        {
            if (AdViewer.Show("FAN", "rewarded video", placementId, loaded,
                () => RewardedVideoAdComplete?.Invoke(),
                () => RewardedVideoAdDidClose?.Invoke()))
                loaded = false;
        }

        public void Dispose() { Debug.Log("[FAN] dispose rewarded video " + placementId); }
    }

    public class AdView
    {
        private readonly string placementId;

        public Action AdViewDidLoad { get; set; }
        public Action<string> AdViewDidFailWithError { get; set; }

        public AdView(string placementId, AdSize size) { this.placementId = placementId; }

        public void Register(GameObject gameObject) { }

        public void LoadAd()
        {
            AdViewer.Load("FAN", "banner", placementId,
                () => AdViewDidLoad?.Invoke(),
                error => AdViewDidFailWithError?.Invoke(error));
        }

        /// <summary>
        /// This only logs, unlike Audience Network, which puts the loaded banner on screen at
        /// vertical position y.
        /// </summary>
        public void Show(double y) { Debug.Log("[FAN] show banner " + placementId + " at y " + y); }

        public void Dispose() { Debug.Log("[FAN] dispose banner " + placementId); }
    }
}

namespace AudienceNetwork.Utility
{
    public static class AdUtility
    {
        public static double height() { return Camera.main.pixelRect.height; }
    }
}
