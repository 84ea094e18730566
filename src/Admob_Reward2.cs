/*
 * Exposes the AdMob rewarded-video SDK object through four events and tracks load state in
 * isLoading and isLoaded. Init comes first: it takes the SDK's shared instance and attaches the
 * handlers that LoadAd and ShowAd depend on. The reward callback records success in isPlaySuccess
 * and raises nothing. The close callback clears load state and raises OnRewardAdStatusChange, then
 * OnRewardedAd if success was recorded or OnRewardPlayFailed if not, and finally OnRewardAdClosed.
 */
using System;
using GoogleMobileAds.Api;
using UnityEngine;

public class Admob_Reward2
{
    private RewardBasedVideoAd Admob_RewardAd;

    public bool isLoading = false;
    public bool isLoaded = false;
    public bool isPlaySuccess = false;

    private string DebugTag = "RewardAd2 ";

    public event Action OnRewardedAd;
    public event Action OnRewardAdStatusChange;
    public event Action OnRewardPlayFailed;
    public event Action OnRewardAdClosed;

    public void Init()
    {
        // The same SDK object is returned to every caller of Instance, so the handlers added here
        // sit alongside those of any other wrapper that uses it.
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

        isLoaded = false;
        isLoading = false;
        OnRewardAdStatusChange();
        if (isPlaySuccess)
        {
            // The flag is cleared before the events fire, so the next playback starts with no
            // reward recorded.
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
        // A pending or ready ad makes this call do nothing; any load, failure or close callback
        // clears isLoading and allows the next request.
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
