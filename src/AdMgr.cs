/*
 * Central ad controller kept alive across scenes. It hands server-configured ad unit lists to the
 * interstitial, rewarded video and banner controllers, then gates each ad type behind the
 * persisted NoAsd flag and install-age checks. Timing uses Unix seconds from
 * GetSecondsByCurrentTime, compared with install and game-entry times stored as strings in
 * PlayerPrefs. A rewarded-video caller registers a one-shot bool callback; OnRewardedAd or
 * OnRewardPlayFailed fires it and then clears it. GetArr fills the ad lists and initializes the
 * controllers, so loading and showing are set up only after it runs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 广告功能
/// </summary>
public class AdMgr : MonoBehaviour
{
   
    /// <summary>
    /// Set by the first AdMgr to run Start; later instances leave it unchanged.
    /// </summary>
    [HideInInspector]
    public static AdMgr Instance;
   
    RewardAd_Ctrl rewardVideoAd;
    Banner_Ctrl bannerAd;
    /// <summary>
    /// Counts ShowInterAd calls made after the new-user window since the last interstitial; reset
    /// to 0 whenever one is shown.
    /// </summary>
    [HideInInspector]
    int diedCount;
    //上一次显示插屏的时间戳
    long lastShowAdTime=0;
    int SeverTime;
    /// <summary>
    /// Callbacks from ShowRewardVideoAd pile up here, all receive the same result together, and are
    /// then cleared.
    /// </summary>
    event Action<bool> AdPlayResult;

    public event Action _OnRewardAdStatusChange;
    // Use this for initialization
    void Start()
    {
        // A second AdMgr returns here without touching the singleton, so only the first instance
        // creates controllers.
        if (Instance != null)
        {
            return;
        }
        Instance = this;
        DontDestroyOnLoad(this.gameObject);
        rewardVideoAd = new RewardAd_Ctrl();
        bannerAd = Banner_Ctrl.Instance;
        // With no network reachability, configuration is applied at once from ServerConfig;
        // otherwise Start does not call GetArr.
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            GetArr();
        }
    }

    /// <summary>
    /// 初始化adid参数
    /// </summary>
    public void GetArr()
    {
        InterAd_Ctrl.Instance.adArr = ServerConfig.GetInterAdConfig();
        rewardVideoAd.adArr = ServerConfig.GetRewardvideoAdConfig();
        bannerAd.adArr = ServerConfig.GetBannerAdConfig();
        Debug.Log("是服务器信息初始化");
        rewardVideoAd.Init();
        LoadRewardAd();
        // Players with NoAsd set to 1 still get rewarded video, which is loaded above, but
        // interstitials and banners are never initialized.
        if (PlayerPrefs.GetInt("NoAsd") != 1)
        {
            InterAd_Ctrl.Instance.Init();
            bannerAd.Init();
            // NewUserNoAdDay is in days: for example 2 gives 2*24*3600 = 172800 seconds after
            // install before the first interstitial is preloaded. long.Parse throws if the stored
            // install time is not a number.
            if (GetSecondsByCurrentTime() - long.Parse(PlayerPrefs.GetString("HW_InstallTime")) >= ServerConfig.NewUserNoAdDay * 24 * 3600)
            {
                LoadInterAd();
            }
            // Banners load only when the server sets GetBanner to 1, and the coroutine shows them
            // 5 seconds later.
            if (ServerConfig.GetBanner == 1)
            {
                LoadBannerAd();
                StartCoroutine(AutoShowBanner());
            }
          
        }
    }
    /// <summary>
    /// 激励视频广告是否加载完成
    /// </summary>
    public bool IsRewardVideoAdLoaded
    {
        get
        {
            // Returns false until Start has created the controller.
            if (null == rewardVideoAd)
                return false;
            return rewardVideoAd.IsRewardVideoAdLoaded();
        }
    }

    /// <summary>
    /// 播放插屏广告
    /// </summary>
    public void ShowInterAd()
    {
       
        if (PlayerPrefs.GetInt("NoAsd") == 1)
        {
            return;
        }
        // This window uses NewUserNoAdTime in seconds, not the day count GetArr uses. Calls inside
        // the window do not count toward diedCount.
        if (GetSecondsByCurrentTime() -long.Parse(PlayerPrefs.GetString("HW_InstallTime")) >= ServerConfig.NewUserNoAdTime)
        {
            diedCount++;
            Debug.Log("安装时间"+(long.Parse(PlayerPrefs.GetString("HW_InstallTime")) - GetSecondsByCurrentTime())+"配置时间"+ServerConfig.NewUserNoAdTime);
            Debug.Log("配置时间：" + ServerConfig.InterAdsInteral + "游戏时长：" + (GetSecondsByCurrentTime() - lastShowAdTime) + "当前局数" + diedCount + "配置局数" + ServerConfig.Interadscount);
            // With Interadscount 0 the modulo is skipped, since it would divide by zero, and only
            // the time interval decides.
            if (ServerConfig.Interadscount != 0)
            {
                Debug.Log("配置有间隔局数");
                // Shows when the call count reaches a multiple of Interadscount or InterAdsInteral
                // seconds have passed since the last ad. Take Interadscount 3 and an interval of
                // 120: the third call shows even 30 s after the last ad, while the second shows
                // only after 120 s. Because lastShowAdTime starts at 0, the first eligible call
                // always passes the time test.
                if (diedCount % ServerConfig.Interadscount == 0 || GetSecondsByCurrentTime() - lastShowAdTime >= ServerConfig.InterAdsInteral)
                {
                    lastShowAdTime = GetSecondsByCurrentTime();
                    InterAd_Ctrl.Instance.ShowInterAd();

                    // Resetting the count restarts the game-count cycle from this ad.
                    diedCount = 0;
                    Debug.Log("播放插屏，数据清空");
                }
                else
                {
                    Debug.Log("配置时间：" + ServerConfig.InterAdsInteral + "游戏时长：" + (GetSecondsByCurrentTime() - lastShowAdTime) + "当前局数" + diedCount + "配置局数" + ServerConfig.Interadscount);
                }
            }
            else
            {
                Debug.Log("没配置间隔局数，直接走间隔时间判断");
                if (GetSecondsByCurrentTime() - lastShowAdTime >= ServerConfig.InterAdsInteral)
                {
                    lastShowAdTime = GetSecondsByCurrentTime();
                    InterAd_Ctrl.Instance.ShowInterAd();

                    diedCount = 0;
                    Debug.Log("播放插屏，数据清空");
                }
                else
                {
                    Debug.Log("配置时间：" + ServerConfig.InterAdsInteral + "游戏时长：" + (GetSecondsByCurrentTime() - lastShowAdTime) + "当前局数" + diedCount + "配置局数" + ServerConfig.Interadscount);
                }
            }


        }
       

    }

    /// <summary>
    /// 加载底部Banner广告
    /// </summary>
    public void LoadBannerAd()
    {
        Debug.Log("加载banner");
        bannerAd.LoadBannerAd();
    }
    /// <summary>
    /// Delays the first banner show by 5 seconds after GetArr starts it.
    /// </summary>
    IEnumerator AutoShowBanner()
    {
        yield return new WaitForSeconds(5);
        ShowBannerAd();
    }
    public void ShowBannerAd()
    {
        Debug.Log("当前时间:" + GetSecondsByCurrentTime() + "安装时间：" + long.Parse(PlayerPrefs.GetString("HW_InstallTime")));
        if (PlayerPrefs.GetInt("NoAsd")==1)
        {
            return;
        }
        Debug.Log("当前时间:" + GetSecondsByCurrentTime() + "安装时间：" + long.Parse(PlayerPrefs.GetString("HW_InstallTime")));
        // Banners wait a fixed 24 hours from install, independent of the server's new-user
        // settings. Before that the call does nothing and is not retried.
        if (GetSecondsByCurrentTime() - long.Parse(PlayerPrefs.GetString("HW_InstallTime")) >= 24*3600)
        {
            // Until BannerStartShow seconds have passed since EnterGame, the method re-invokes
            // itself by name every 10 seconds, so it must keep the name ShowBannerAd.
            if (GetSecondsByCurrentTime() - long.Parse(PlayerPrefs.GetString("EnterGame")) > ServerConfig.BannerStartShow)
            {
                
                Debug.Log("显示banner");
                bannerAd.ShowBannerAd();

            }
            else
            {
              
                Debug.Log("等待10S显示banner");
                Invoke("ShowBannerAd", 10);
            }
        }
      
        
    }

    /// <summary>
    /// 隐藏底部Banner广告
    /// </summary>
    public void HideBannerAd()
    {
        // No banner was initialized for NoAsd players, so hiding is skipped.
        if (PlayerPrefs.GetInt("NoAsd") == 1)
        {
            return;
        }
        bannerAd.HideBannerAd();

    }

    /// <summary>
    /// 播放激励视频广告
    /// </summary>
    public void ShowRewardVideoAd(Action<bool> playResult)
    {
        // Callbacks are added rather than replaced, so two requests before one result both receive
        // it. Setting lastShowAdTime also restarts the interstitial interval.
        AdPlayResult += playResult;
        rewardVideoAd.ShowRewardAd();
        lastShowAdTime = GetSecondsByCurrentTime();
    }

    /// <summary>
    /// 预加载播放激励视频广告
    /// </summary>
    public void LoadRewardAd()
    {
        rewardVideoAd.LoadRewardAd();
    }
    /// <summary>
    /// 预加载播放插屏视频广告
    /// </summary>
    public void LoadInterAd()
    {
        InterAd_Ctrl.Instance.LoadInterAd();
    }

    /// <summary>
    /// Fires true once, then clears every registered callback so each request is answered a single
    /// time.
    /// </summary>
    public void OnRewardedAd()
    {
        Debug.Log("Reward play success for reward ");
        if (null != AdPlayResult)
        {
            AdPlayResult(true);
            AdPlayResult = null;

        }
    }

    public void OnRewardAdStatusChange()
    {
        if (null != _OnRewardAdStatusChange)
        {
            _OnRewardAdStatusChange();
        }
    }
    public void RegisterAdChangeCall(Action CallBack)
    {
        if (null != CallBack)
        {
            _OnRewardAdStatusChange += CallBack;
        }
    }
    /// <summary>
    /// Drops every status listener at once, not just one.
    /// </summary>
    public void RemoveAdChangeCall()
    {
        _OnRewardAdStatusChange = null;
    }
    /// <summary>
    /// Skipped or failed plays answer false and clear the callbacks in the same way.
    /// </summary>
    public void OnRewardPlayFailed()
    {
        if (null != AdPlayResult)
        {
            AdPlayResult(false);
            AdPlayResult = null;

        }
    }

    /// <summary>
    /// Preloads the next rewarded video after each close.
    /// </summary>
    public void OnRewardAdClosed()
    {
        LoadRewardAd();
    }

    /// <summary>
    /// 返回当前时间戳
    /// </summary>
    /// <returns>The second by current time.</returns>
    public static long GetSecondsByCurrentTime()
    {
        // Seconds since the Unix epoch in UTC, so the device time zone does not shift the
        // install-time comparisons.
        DateTime startTime = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
        return (int)(DateTime.UtcNow - startTime).TotalSeconds;
    }

    /// <summary>
    /// True once btnYes has stored the HaoPing key; the stored value itself is never read.
    /// </summary>
    public bool isYes
    {
        get {
            if (PlayerPrefs.HasKey("HaoPing"))
            {
                return true;
            }
            return false;
            }
    }
    public void btnYes()
    {
        // Marks the prompt as answered before the store page opens, so isYes stays true from then
        // on.
        PlayerPrefs.SetString("HaoPing", "0");
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.helixrush");

    }
}
