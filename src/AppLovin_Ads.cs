/*
 * Drives one AppLovin rewarded zone and one interstitial zone from a single scene object, kept in
 * the static Instance. Start initialises the SDK and registers this object's name as the listener,
 * and onAppLovinEventReceived then takes the event strings and updates the loading and loaded
 * flags. For rewarded play, a reward-approved event sets isPlaySuccess, and the hidden event reads
 * it to pick OnRewardedAd or OnRewardPlayFailed before OnRewardAdClosed. Closing an interstitial
 * hands reloading to the InterAd_Ctrl instance fetched in Start.
 */
using System;
using UnityEngine;

public class AppLovin_Ads : MonoBehaviour
{
    public bool IsRewardLoading;
    public bool IsRewardLoaded;
    public bool IsInterLoading;
    public bool IsInterLoaded;
    public static AppLovin_Ads Instance;
    private string DebugTag = "Applovin";
    private InterAd_Ctrl interAd;
    public event System.Action OnRewardedAd;
    public event System.Action OnRewardAdStatusChange;
    public event System.Action OnRewardPlayFailed;
    public event System.Action OnRewardAdClosed;
    private bool isPlaySuccess;
    private void Awake()
    {
        // Only the first instance is stored; a later one keeps running but cannot be reached
        // through Instance.
        if (Instance != null)
        {
            return;
        }
        Instance = this;
    }

    void Start()
    {
        AppLovin.InitializeSdk();
        interAd = InterAd_Ctrl.Instance;
        Debug.Log("ApplovinInit初始化");
        AppLovin.SetUnityAdListener(this.gameObject.name);
    }

    //AppLovin设置的Receiver
    private void onAppLovinEventReceived(string ev)
    {
        // 当奖励被确认时调用
        if (ev.Contains("REWARDAPPROVEDINFO"))
        {
            // Each marker is tested by substring in its own if, not in an else chain, so an event
            // string that holds several markers runs every matching branch. This branch only
            // records the reward, which the hidden event reads later.
            Debug.Log(DebugTag + "reward play success");
            isPlaySuccess = true;
        }
        // 当加载成功时调用
        if (ev.Contains("LOADEDREWARDED"))
        {
            Debug.Log(DebugTag + "load reward success");
            IsRewardLoaded = true;
            IsRewardLoading = false;
            OnRewardAdStatusChange();
        }
        // 当加载失败时调用
        if (ev.Contains("LOADREWARDEDFAILED"))
        {
            IsRewardLoaded = false;
            IsRewardLoading = false;
            Debug.Log(DebugTag + "load reward failed");
            OnRewardAdStatusChange();
        }
        // 当广告弹出界面消失时调用
        if (ev.Contains("HIDDENREWARDED"))
        {
            // Clearing the loaded flag lets the next LoadRewardAd call start a fresh request.
            IsRewardLoaded = false;
            if (isPlaySuccess)
            {
                isPlaySuccess = false;
                OnRewardedAd();
                OnRewardAdClosed();
            }
            else
            {
                OnRewardPlayFailed();
                OnRewardAdClosed();
                Debug.Log("中途关闭");
            }
            Debug.Log(DebugTag + "reward close");
        }
        // 当插屏广告加载成功时调用
        if (ev.Contains("LOADEDINTER"))
        {
            IsInterLoading = false;
            IsInterLoaded = true;
            Debug.Log(DebugTag + "load inter success");
        }
        // 当插屏广告加载失败时调用
        if (ev.Contains("LOADINTERFAILED"))
        {
            IsInterLoading = false;
            IsInterLoaded = false;
            Debug.Log(DebugTag + "load inter failed");
        }
        // 当插屏广告关闭时调用
        if (ev.Contains("HIDDENINTER"))
        {
            interAd.LoadInterAd();
            Debug.Log(DebugTag + "inter close");
        }
    }
    #region 插屏广告相关
    public void LoadInterAd()
    {
        if (IsInterLoading || IsInterLoaded)
        {
            return;
        }
        Debug.Log(DebugTag + "load inter ad");

        AppLovin.PreloadInterstitial("YOUR_INTER_ZONE_ID");
        IsInterLoading = true;
    }

    public void ShowInterAd()
    {
        // The flag is cleared before showing, so the ad now on screen does not block LoadInterAd.
        IsInterLoaded = false;
        Debug.Log(DebugTag + "Inter show");
        AppLovin.ShowInterstitialForZoneId("YOUR_INTER_ZONE_ID");
    }
    #endregion

    #region 奖励广告相关
    public void LoadRewardAd()
    {
        if (IsRewardLoading || IsRewardLoaded)
        {
            return;
        }
        Debug.Log(DebugTag + "load reward ad");

        AppLovin.LoadRewardedInterstitial("YOUR_REWARD_ZONE_ID");
        IsRewardLoading = true;
    }

    public void ShowRewardAd()
    {
        IsRewardLoaded = false;
        Debug.Log(DebugTag + "reward show");
        AppLovin.ShowRewardedInterstitialForZoneId("YOUR_REWARD_ZONE_ID");
    }
    #endregion
}
