// Stand-in for the Google Mobile Ads (AdMob) SDK: interstitial, banner and the shared rewarded video.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() { return new AdRequest(); }
        }
    }

    public class AdFailedToLoadEventArgs : EventArgs
    {
        public string Message { get; set; }
    }

    public class Reward : EventArgs
    {
    }

    public class AdSize
    {
        public static AdSize Banner = new AdSize();
    }

    public enum AdPosition
    {
        Bottom
    }

    public class InterstitialAd
    {
        private readonly string adUnitId;
        private bool loaded;

        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<EventArgs> OnAdClosed;

        public InterstitialAd(string adUnitId) { this.adUnitId = adUnitId; }

        public void LoadAd(AdRequest request)
        {
            AdViewer.Load("AdMob", "interstitial", adUnitId,
                () => { loaded = true; OnAdLoaded?.Invoke(this, EventArgs.Empty); },
                error => OnAdFailedToLoad?.Invoke(this, new AdFailedToLoadEventArgs { Message = error }));
        }

        public void Show()
        {
            if (AdViewer.Show("AdMob", "interstitial", adUnitId, loaded, null,
                () => OnAdClosed?.Invoke(this, EventArgs.Empty)))
                loaded = false;
        }
    }

    public class BannerView
    {
        private readonly string adUnitId;

        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<EventArgs> OnAdOpening;
        public event EventHandler<EventArgs> OnAdClosed;
        public event EventHandler<EventArgs> OnAdLeavingApplication;

        /// <summary>
        /// Size and position are ignored here, unlike the Google Mobile Ads SDK, where they set the
        /// banner's size and where it is anchored on screen.
        /// </summary>
        public BannerView(string adUnitId, AdSize adSize, AdPosition position) { this.adUnitId = adUnitId; }

        public void LoadAd(AdRequest request)
        {
            AdViewer.Load("AdMob", "banner", adUnitId,
                () => OnAdLoaded?.Invoke(this, EventArgs.Empty),
                error => OnAdFailedToLoad?.Invoke(this, new AdFailedToLoadEventArgs { Message = error }));
        }

        /// <summary>
        /// Show and Hide only log here, unlike the SDK, where they display and hide the banner
        /// view.
        /// </summary>
        public void Show() { Debug.Log("[AdMob] show banner " + adUnitId); }

        public void Hide() { Debug.Log("[AdMob] hide banner " + adUnitId); }
    }

    /// <summary>One shared rewarded video: every subscriber hears every load, reward and close.</summary>
    public class RewardBasedVideoAd
    {
        public static RewardBasedVideoAd Instance = new RewardBasedVideoAd();

        private string adUnitId;
        private bool loaded;

        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<EventArgs> OnAdClosed;
        public event EventHandler<Reward> OnAdRewarded;

        private RewardBasedVideoAd() { }

        public void LoadAd(AdRequest request, string adUnitId)
        {
            this.adUnitId = adUnitId;
            AdViewer.Load("AdMob", "rewarded video", adUnitId,
                () => { loaded = true; OnAdLoaded?.Invoke(this, EventArgs.Empty); },
                error => OnAdFailedToLoad?.Invoke(this, new AdFailedToLoadEventArgs { Message = error }));
        }

        public void Show()
        {
            if (AdViewer.Show("AdMob", "rewarded video", adUnitId, loaded,
                () => OnAdRewarded?.Invoke(this, new Reward()),
                () => OnAdClosed?.Invoke(this, EventArgs.Empty)))
                loaded = false;
        }
    }
}
