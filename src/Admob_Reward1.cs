/*
 * Wraps the AdMob rewarded-video object and turns its callbacks into four plain events for a
 * caller to subscribe to. Init must run before LoadAd or ShowAd, because it fetches the SDK's
 * shared instance and hooks its callbacks. The reward callback only sets isPlaySuccess. The close
 * callback makes the decision: it raises OnRewardedAd when the flag was set and OnRewardPlayFailed
 * otherwise, then OnRewardAdClosed in both cases.
 */
using System;
using GoogleMobileAds.Api;
using UnityEngine;

public class Admob_Reward1
{
    private RewardBasedVideoAd Admob_RewardAd;

    public bool isLoading = false;
    public bool isLoaded = false;
    public bool isPlaySuccess = false;

    private string DebugTag = "RewardAd1 ";

    public event Action OnRewardedAd;
    public event Action OnRewardAdStatusChange;
    public event Action OnRewardPlayFailed;
    public event Action OnRewardAdClosed;

    public void Init()
    {
        // RewardBasedVideoAd.Instance is one shared SDK object, so every wrapper that calls Init
        // adds its own handlers to the same callbacks.
        Admob_RewardAd = RewardBasedVideoAd.Instance;
        Admob_RewardAd.OnAdLoaded += HandleRewardBasedVideoLoadedOne;
        Admob_RewardAd.OnAdFailedToLoad += HandleRewardBasedVideoFailedToLoadone;

        Admob_RewardAd.OnAdClosed += HandleRewardBasedVideoClosed;
        Admob_RewardAd.OnAdRewarded += HandleRewardBasedVideoToSuccessone;
    }

    private void HandleRewardBasedVideoLoadedOne(object sender, EventArgs args)
    {
        Debug.Log(DebugTag + "admob one load success");
        isLoaded = true;
        isLoading = false;
        OnRewardAdStatusChange();
    }

    private void HandleRewardBasedVideoFailedToLoadone(object sender, AdFailedToLoadEventArgs args)
    {
        Debug.Log(DebugTag + "admob one load failed:" + args.Message);
        isLoaded = false;
        isLoading = false;
        OnRewardAdStatusChange();
    }

    private void HandleRewardBasedVideoClosed(object sender, EventArgs args)
    {

        // Load state is reset and reported before the reward outcome, so status listeners see
        // isLoaded false before OnRewardedAd or OnRewardPlayFailed fires.
        isLoaded = false;
        isLoading = false;
        OnRewardAdStatusChange();
        if (isPlaySuccess)
        {
            isPlaySuccess = false;
            Debug.Log(DebugTag + "admob one closed fuhuo");
            OnRewardedAd();
            OnRewardAdClosed();
        }
        else
        {
            Debug.Log(DebugTag + "admob one closed bufuhuo");
            OnRewardPlayFailed();
            OnRewardAdClosed();
        }
    }

    private void HandleRewardBasedVideoToSuccessone(object sender, GoogleMobileAds.Api.Reward args)
    {
        isPlaySuccess = true;
        Debug.Log(DebugTag + "admob one play success");
    }

    private AdRequest getAdmobRequest()
    {
        AdRequest.Builder builder = new AdRequest.Builder();
        return builder.Build();
    }

    public void LoadAd(string AdId)
    {
        // Skips the request while one is pending or an ad is ready; the loaded, failed and closed
        // callbacks all clear isLoading.
        if (isLoaded || isLoading) return;
        isLoading = true;
        Debug.Log(DebugTag + "admob  load");
        Admob_RewardAd.LoadAd(getAdmobRequest(), AdId);
    }

    public void ShowAd()
    {
        Debug.Log(DebugTag + "Admob show");
        Admob_RewardAd.Show();

    }
}
