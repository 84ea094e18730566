/*
 * Wraps the shared Google Mobile Ads rewarded video instance for one slot and turns its callbacks
 * into four events. Init must run first, because it stores the instance and hooks the four SDK
 * handlers, and LoadAd and ShowAd both use that stored reference. The isLoading and isLoaded flags
 * gate LoadAd so that only one request is in flight, and each load outcome raises
 * OnRewardAdStatusChange. The reward callback only sets isPlaySuccess; the close callback reads it
 * to raise OnRewardedAd or OnRewardPlayFailed, then OnRewardAdClosed.
 */
using System;
using UnityEngine;
public class Admob_Reward3
{
    //Admob广告1相关
    private GoogleMobileAds.Api.RewardBasedVideoAd Admob_RewardAd;
    //标志
    public bool isLoading;
    public bool isLoaded;
    /// <summary>
    /// Set by the reward callback and cleared only when a close consumes it, so it carries the
    /// outcome from reward to close.
    /// </summary>
    public bool isPlaySuccess;
    public event System.Action OnRewardedAd;
    public event System.Action OnRewardAdStatusChange;
    public event System.Action OnRewardPlayFailed;
    public event System.Action OnRewardAdClosed;
    private string DebugTag = "RewardAd3 ";
    /// <summary>
    /// 初始化
    /// </summary>
    public void Init()
    {
        // The handlers are added with +=, so calling Init a second time attaches each one again
        // and every callback then runs twice.
        Admob_RewardAd = GoogleMobileAds.Api.RewardBasedVideoAd.Instance;
        Admob_RewardAd.OnAdLoaded += HandleRewardBasedVideoLoadedOne;
        Admob_RewardAd.OnAdFailedToLoad += HandleRewardBasedVideoFailedToLoadone;
        Admob_RewardAd.OnAdClosed += HandleRewardBasedVideoClosed;
        Admob_RewardAd.OnAdRewarded += HandleRewardBasedVideoToSuccessone;
    }


    /// <summary>
    /// 广告被成功加载的回调处理函数one
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="args"></param>
    private void HandleRewardBasedVideoLoadedOne(object sender, EventArgs args)
    {
        Debug.Log(DebugTag + "admob one load success");
        isLoaded = true;
        isLoading = false;
        OnRewardAdStatusChange();
    }

    /// <summary>
    /// 加载失败的回调处理函数one
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="args"></param>
    private void HandleRewardBasedVideoFailedToLoadone(
        object sender, GoogleMobileAds.Api.AdFailedToLoadEventArgs args)
    {
        Debug.Log(DebugTag + "admob one load failed:" + args.Message);
        isLoaded = false;
        isLoading = false;
        OnRewardAdStatusChange();
    }
    /// <summary>
    /// 广告被用户关闭的回调处理函数
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="args"></param>
    private void HandleRewardBasedVideoClosed(object sender, EventArgs args)
    {
        // Both flags are cleared before any event fires, so a listener can call LoadAd from inside
        // these events and start a new request.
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
    /// <summary>
    /// 激励视频观看成功而获得奖品的回调处理函数 one
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="args"></param>
    private void HandleRewardBasedVideoToSuccessone(object sender,
        GoogleMobileAds.Api.Reward args)
    {
        isPlaySuccess = true;
        Debug.Log(DebugTag + "admob one play success");
    }
    /// <summary>
    /// 获得admob请求
    /// </summary>
    /// <returns></returns>
    private GoogleMobileAds.Api.AdRequest getAdmobRequest()
    {
        GoogleMobileAds.Api.AdRequest.Builder request = new GoogleMobileAds.Api.AdRequest.Builder();
        return request.Build();
    }
    /// <summary>
    /// 加载奖励视频 广告ID
    /// </summary>
    public void LoadAd(string AdId)
    {
        // A pending or ready ad blocks a new request; the flags are reset only in the load, fail
        // and close handlers.
        if (isLoaded || isLoading)
        {
            return;
        }
        isLoading = true;
        Debug.Log(DebugTag + "admob  load");
        Admob_RewardAd.LoadAd(getAdmobRequest(), AdId);
    }
    /// <summary>
    /// 播放视频广告
    /// </summary>
    public void ShowAd()
    {
        Debug.Log(DebugTag + "Admob show");
        Admob_RewardAd.Show();
    }


}
