/*
 * Wraps a Unity Ads rewarded placement and reports outcomes through four events, which must be
 * subscribed before LoadAd or a show result arrives because they are invoked directly. isLoaded
 * tracks readiness: LoadAd sets it only by checking whether the placement is ready, and showing or
 * any result clears it. A finished view raises reward, status change and closed. A skip or failure
 * raises status change, failed and closed.
 */
using System;
using UnityEngine;
using UnityEngine.Advertisements;

public class Unity_Reward
{
    public event Action OnRewardedAd;
    public event Action OnRewardAdStatusChange;
    public event Action OnRewardPlayFailed;
    public event Action OnRewardAdClosed;

    string DebugTag = "RewardAd ";

    string GameIDAndroid = "YOUR_UNITY_ADS_ANDROID_GAME_ID";
    string GameIDIos = "YOUR_UNITY_ADS_IOS_GAME_ID";
    public bool isLoaded;
    public void Init()
    {
        // Only the Android game id is passed to the SDK.
        Advertisement.Initialize(GameIDAndroid);
    }
    public void LoadAd(string AdId)
    {
        // Once the ad is ready, further calls return without polling again or raising events.
        if (isLoaded)
        {
            return;
        }
        if (Advertisement.IsReady(AdId))
        {
            Debug.Log(DebugTag+ " unityadisloaded");
            isLoaded = true;
            OnRewardAdStatusChange();
        }
        else
        {
            isLoaded = false;
        }
    }
    public void ShowAd(string AdId)
    {
        // Cleared before showing so that readiness checks report not ready while the ad plays.
        isLoaded = false;
        Debug.Log(DebugTag + " unityadisShow");
        var options = new ShowOptions { resultCallback = HandleShowResult };
        Advertisement.Show(AdId, options);
    }

    public void HandleShowResult(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                Debug.Log(DebugTag + "The ad was successfully shown.");
                OnRewardedAd();
                isLoaded = false;
                OnRewardAdStatusChange();
                OnRewardAdClosed();
                break;
            case ShowResult.Skipped:
                Debug.Log(DebugTag + "The ad was skipped before reaching the end.");
                isLoaded = false;
                OnRewardAdStatusChange();
                OnRewardPlayFailed();
                OnRewardAdClosed();
                break;
            case ShowResult.Failed:
                Debug.Log(DebugTag + "The ad failed to be shown.");
                isLoaded = false;
                OnRewardAdStatusChange();
                OnRewardPlayFailed();
                OnRewardAdClosed();
                break;
        }
    }
}
