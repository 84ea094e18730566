using System;
using UnityEngine;
#if UNITY_ANDROID
using VungleSDK;
#endif
public class Vungle_Reward
{
    string DebugTag = "RewardAd ";

    public event Action OnRewardedAd;
    public event Action OnRewardAdStatusChange;
    public event Action OnRewardPlayFailed;
    public event Action OnRewardAdClosed;

    string VungleAdsID = "YOUR_VUNGLE_APP_ID";
    public bool isLoading;
    public bool isLoaded;
    bool isVungleCanLoad;
    public void Init(string VunglePlacementID)
    {
        UnityEngine.Debug.Log(DebugTag + "vungle init");
#if UNITY_ANDROID

        Vungle.init( VungleAdsID, new string[] { VunglePlacementID });
        initializeEventHandlers();

#endif

    }

    #region AD状态监听
    void initializeEventHandlers()
    {
#if UNITY_ANDROID


        Vungle.onAdStartedEvent += (placementID) => {
            Debug.Log("Ad " + placementID + " is starting!  Pause your game " +
                  " animation or sound here.");
        };


        Vungle.onAdFinishedEvent += (placementID, args) => {
            Debug.Log("Ad finished - placementID " + placementID + ", was call to action clicked:" + args.WasCallToActionClicked + ", is completed view:" + args.IsCompletedView);
            isLoaded = false;
            isLoading = false;
            OnRewardAdStatusChange();
            if (args.IsCompletedView)
            {
                Debug.Log(DebugTag + "Vungle is 完成观看，奖励逻辑");
               OnRewardedAd();
                OnRewardAdClosed();
            }
            else
            {
                OnRewardPlayFailed();
                OnRewardAdClosed();
            }
        };

        // ad playable
        Vungle.adPlayableEvent += (placementID, adPlayable) => {
            Debug.Log("Ad's playable state has been changed! placementID " + placementID + ". Now: " + adPlayable);
           
            if (adPlayable)
            {
                Debug.Log(DebugTag + "VungleAds Loaded");
                isLoaded = true;
                isLoading = false;
                OnRewardAdStatusChange();
                
            }
            else
            {
                Debug.Log(DebugTag + "VungleAds Load failed");
                isLoaded = false;
                isLoading =  false;
            }
        };


        // log string
        Vungle.onLogEvent += (log) => {
            Debug.Log("Log: " + log);
        };

        //-- callback for when the Vungle SDK has been initialized

        Vungle.onInitializeEvent += () => {
            isVungleCanLoad = true;
            UnityEngine.Debug.Log(DebugTag + "VungleAds can Load"+isVungleCanLoad);
            UnityEngine.Debug.Log("Vungle SDK initialized");
        };
#endif
    }
#endregion
   
    public void LoadAd(string VunglePlacementID)
    {
        if (isLoading||isLoaded ||!isVungleCanLoad)
        {
            return;
        }
       
#if UNITY_ANDROID
        {
            UnityEngine.Debug.Log(DebugTag + "Vungle is begin loading");
            Vungle.loadAd(VunglePlacementID);
            isLoading = true;
        }
#endif
    }
    public void ShowAd(string VunglePlacementID)
    {
        UnityEngine.Debug.Log(DebugTag + "Vungle is show");
        if (Vungle.isAdvertAvailable(VunglePlacementID))
        {
            UnityEngine.Debug.Log(DebugTag + "Vungle is Showing");
            Vungle.playAd(VunglePlacementID);
            isLoaded = false;
        }
    }

}
