/*
 * Handles a second rewarded video slot in the same way as the first, with its own static Instance,
 * flags and four events. Each LoadAd disposes the previous ad, creates one for the given id and
 * attaches the callbacks. The close callback turns the isPlaySuccess flag, which only the
 * completion callback sets, into OnRewardedAd or OnRewardPlayFailed, and follows with
 * OnRewardAdClosed. ShowAd plays the ad built by the last LoadAd.
 */
using UnityEngine;
using AudienceNetwork;
using System;
public class Fb_Reward2 : MonoBehaviour
{
    public static Fb_Reward2 Instance;
    //Fb奖励广告相关
    private RewardedVideoAd FB_RewardAd;
    public bool isLoading;
    public bool isLoaded;
    private bool isPlaySuccess;
    public event System.Action  OnRewardedAd;
    public event System.Action OnRewardAdStatusChange;
    public event System.Action OnRewardPlayFailed;
    public event System.Action OnRewardAdClosed;
    private string DebugTag = "FbRewardAd2 ";
    private void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
        }
    }
    void Start()
    {

    }
    /// <summary>
    /// 加载广告
    /// </summary>
    /// <returns></returns>
    public void LoadAd(string AdId)
    {
        if (isLoaded || isLoading)
        {
            return;
        }
        Debug.Log(DebugTag + "fb is loading");
        isLoading = true;
        if (FB_RewardAd != null) FB_RewardAd.Dispose();
        FB_RewardAd = new RewardedVideoAd(AdId);
        FB_RewardAd.Register(this.gameObject);

        // callbacks
        FB_RewardAd.RewardedVideoAdDidLoad = (() =>
        {
            Debug.Log(DebugTag + "fb is loaded");
            isLoaded = true;
            isLoading = false;
            OnRewardAdStatusChange();
        });
        FB_RewardAd.RewardedVideoAdDidFailWithError = ((error) =>
        {
            isLoaded = false;
            isLoading = false;
            Debug.Log(DebugTag + "fb is failed " + error);
            OnRewardAdStatusChange();
        });
        FB_RewardAd.RewardedVideoAdDidClose = (() =>
        {
            // isLoading is already false from the load callback, so clearing isLoaded alone
            // reopens LoadAd for the next request.
            isLoaded = false;
            Debug.Log(DebugTag + "Ad is closed");

            if (isPlaySuccess)
            {
                OnRewardedAd();
                // Cleared after use so a later close without completion reports
                // OnRewardPlayFailed.
                isPlaySuccess = false;
            }
            else
            {
                OnRewardPlayFailed();
            }

            OnRewardAdClosed();
        });
        FB_RewardAd.RewardedVideoAdComplete = (() =>
        {
            Debug.Log(DebugTag + "Ad is playSuccess");
            isPlaySuccess = true;
        });
        // load ads
        FB_RewardAd.LoadAd();
    }
    /// <summary>
    /// 播放广告
    /// </summary>
    public void ShowAd()
    {
        Debug.Log(DebugTag + "FB show");
        FB_RewardAd.Show();
    }
}
