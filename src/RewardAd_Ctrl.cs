/*
 * Coordinates rewarded videos across AdMob, Facebook, AppLovin, Vungle and Unity networks, each
 * named by a string key in adArr. Init connects each listed network's four reward events to the
 * matching AdMgr handlers and creates the AdMob, Vungle and Unity wrappers on the way, so every
 * outcome from any network arrives at one place. LoadRewardAd then runs a timed loop on AdMgr that
 * requests networks in list order, and ShowRewardAd plays the first one that reports a ready ad.
 * Init must run before any load, show or query call for the keys whose wrappers it creates.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RewardAd_Ctrl
{
    /// <summary>
    /// Ordered pairs of network key and ad unit id. The order is the priority for both loading and
    /// showing, and the id goes to Init, LoadAd and ShowAd for the networks that take one.
    /// </summary>
    public List<KeyValuePair<string, string>> adArr;
    private Admob_Reward1 admob_1Ad;
    private Admob_Reward2 admob_2Ad;
    private Admob_Reward3 admob_3Ad;
    private Vungle_Reward vungle_Ad;
    private Unity_Reward unity_Ad;

    /// <summary>
    /// One flag per network key, so each network's events are connected to AdMgr only once, even
    /// when Init runs again or a key appears twice in adArr. A second subscription would deliver
    /// every callback twice.
    /// </summary>
    private bool Fb_1Init;
    private bool Fb_2Init;
    private bool Fb_3Init;
    private bool Admob_1Init;
    private bool Admob_2Init;
    private bool Admob_3Init;
    private bool Applovin_1Init;
    private bool Vungle_1Init;
    private bool Unity_1Init;

    public void Init()
    {
        for (int i = 0; i < adArr.Count; i++)
        {
            Init(adArr[i].Key, adArr[i].Value);
        }
    }

    public void Init(string AdType, string AdId)
    {
        switch (AdType)
        {
            case "facebook_1":
                if (!Fb_1Init)
                {
                    Debug.Log("RE_FB1 初始化");
                    Fb_1Init = true;
                    // The Facebook rewarded objects are not created here; their own Instance
                    // properties supply them, so this branch only connects their events.
                    Fb_Reward1.Instance.OnRewardedAd += AdMgr.Instance.OnRewardedAd;
                    Fb_Reward1.Instance.OnRewardAdStatusChange += AdMgr.Instance.OnRewardAdStatusChange;
                    Fb_Reward1.Instance.OnRewardPlayFailed += AdMgr.Instance.OnRewardPlayFailed;
                    Fb_Reward1.Instance.OnRewardAdClosed += AdMgr.Instance.OnRewardAdClosed;
                }
                break;
            case "facebook_2":
                if (!Fb_2Init)
                {
                    Debug.Log("RE_FB2 初始化");
                    Fb_2Init = true;
                    Fb_Reward2.Instance.OnRewardedAd += AdMgr.Instance.OnRewardedAd;
                    Fb_Reward2.Instance.OnRewardAdStatusChange += AdMgr.Instance.OnRewardAdStatusChange;
                    Fb_Reward2.Instance.OnRewardPlayFailed += AdMgr.Instance.OnRewardPlayFailed;
                    Fb_Reward2.Instance.OnRewardAdClosed += AdMgr.Instance.OnRewardAdClosed;
                }
                break;
            case "facebook_3":
                if (!Fb_3Init)
                {
                    Debug.Log("RE_FB3 初始化");
                    Fb_3Init = true;
                    Fb_Reward3.Instance.OnRewardedAd += AdMgr.Instance.OnRewardedAd;
                    Fb_Reward3.Instance.OnRewardAdStatusChange += AdMgr.Instance.OnRewardAdStatusChange;
                    Fb_Reward3.Instance.OnRewardPlayFailed += AdMgr.Instance.OnRewardPlayFailed;
                    Fb_Reward3.Instance.OnRewardAdClosed += AdMgr.Instance.OnRewardAdClosed;
                }
                break;

            case "admob_1":
                if (!Admob_1Init)
                {
                    Debug.Log("RE_ADMOB1 初始化");
                    Admob_1Init = true;
                    // The wrapper is created and its events subscribed before its Init hooks the
                    // SDK, because the wrapper's callbacks raise these events directly.
                    admob_1Ad = new Admob_Reward1();
                    admob_1Ad.OnRewardedAd += AdMgr.Instance.OnRewardedAd;
                    admob_1Ad.OnRewardAdStatusChange += AdMgr.Instance.OnRewardAdStatusChange;
                    admob_1Ad.OnRewardPlayFailed += AdMgr.Instance.OnRewardPlayFailed;
                    admob_1Ad.OnRewardAdClosed += AdMgr.Instance.OnRewardAdClosed;
                    admob_1Ad.Init();
                }
                break;
            case "admob_2":
                if (!Admob_2Init)
                {
                    Debug.Log("RE_ADMOB2 初始化");
                    Admob_2Init = true;
                    admob_2Ad = new Admob_Reward2();
                    admob_2Ad.OnRewardedAd += AdMgr.Instance.OnRewardedAd;
                    admob_2Ad.OnRewardAdStatusChange += AdMgr.Instance.OnRewardAdStatusChange;
                    admob_2Ad.OnRewardPlayFailed += AdMgr.Instance.OnRewardPlayFailed;
                    admob_2Ad.OnRewardAdClosed += AdMgr.Instance.OnRewardAdClosed;
                    admob_2Ad.Init();
                }
                break;
            case "admob_3":
                if (!Admob_3Init)
                {
                    Debug.Log("RE_ADMOB3 初始化");
                    Admob_3Init = true;
                    admob_3Ad = new Admob_Reward3();
                    admob_3Ad.OnRewardedAd += AdMgr.Instance.OnRewardedAd;
                    admob_3Ad.OnRewardAdStatusChange += AdMgr.Instance.OnRewardAdStatusChange;
                    admob_3Ad.OnRewardPlayFailed += AdMgr.Instance.OnRewardPlayFailed;
                    admob_3Ad.OnRewardAdClosed += AdMgr.Instance.OnRewardAdClosed;
                    admob_3Ad.Init();
                }
                break;
            case "applovin":
                if (!Applovin_1Init)
                {
                    Debug.Log("RE_APPLOVIN初始化");
                    Applovin_1Init = true;
                    AppLovin_Ads.Instance.OnRewardedAd += AdMgr.Instance.OnRewardedAd;
                    AppLovin_Ads.Instance.OnRewardAdStatusChange += AdMgr.Instance.OnRewardAdStatusChange;
                    AppLovin_Ads.Instance.OnRewardPlayFailed += AdMgr.Instance.OnRewardPlayFailed;
                    AppLovin_Ads.Instance.OnRewardAdClosed += AdMgr.Instance.OnRewardAdClosed;
                }
                break;
            case "vungle":
                if (!Vungle_1Init)
                {
                    Debug.Log("RE_VUNGLE初始化");
                    Vungle_1Init = true;
                    vungle_Ad = new Vungle_Reward();
                    vungle_Ad.OnRewardedAd += AdMgr.Instance.OnRewardedAd;
                    vungle_Ad.OnRewardAdStatusChange += AdMgr.Instance.OnRewardAdStatusChange;
                    vungle_Ad.OnRewardPlayFailed += AdMgr.Instance.OnRewardPlayFailed;
                    vungle_Ad.OnRewardAdClosed += AdMgr.Instance.OnRewardAdClosed;
                    // Vungle takes the ad unit id at Init; the Unity branch only logs it. Both
                    // wrappers receive the id again on load and on show.
                    vungle_Ad.Init(AdId);
                }
                break;
            case "unity":
                if (!Unity_1Init)
                {
                    Debug.Log("RE_UNITY初始化，id:" + AdId);
                    Unity_1Init = true;
                    unity_Ad = new Unity_Reward();
                    unity_Ad.OnRewardedAd += AdMgr.Instance.OnRewardedAd;
                    unity_Ad.OnRewardAdStatusChange += AdMgr.Instance.OnRewardAdStatusChange;
                    unity_Ad.OnRewardPlayFailed += AdMgr.Instance.OnRewardPlayFailed;
                    unity_Ad.OnRewardAdClosed += AdMgr.Instance.OnRewardAdClosed;
                    unity_Ad.Init();
                }
                break;
            default:

                break;
        }
    }

    public void LoadAd(string AdType, string AdId)
    {
        switch (AdType)
        {
            case "facebook_1":
                Fb_Reward1.Instance.LoadAd(AdId);
                break;
            case "facebook_2":
                Fb_Reward2.Instance.LoadAd(AdId);
                break;
            case "facebook_3":
                Fb_Reward3.Instance.LoadAd(AdId);
                break;
            case "admob_1":
                admob_1Ad.LoadAd(AdId);
                break;
            case "admob_2":
                admob_2Ad.LoadAd(AdId);
                break;
            case "admob_3":
                admob_3Ad.LoadAd(AdId);
                break;
            case "applovin":
                // The AdId from adArr is not passed to AppLovin.
                AppLovin_Ads.Instance.LoadRewardAd();
                break;
            case "vungle":
                vungle_Ad.LoadAd(AdId);
                break;
            case "unity":
                unity_Ad.LoadAd(AdId);
                break;
            default:
                break;
        }
    }

    public bool isLoaded(string AdType)
    {
        // The AdMob, Vungle and Unity cases read wrappers that Init creates for that key, so the
        // key must have gone through Init first.
        switch (AdType)
        {
            case "facebook_1":
                return Fb_Reward1.Instance.isLoaded;
            case "facebook_2":
                return Fb_Reward2.Instance.isLoaded;
            case "facebook_3":
                return Fb_Reward3.Instance.isLoaded;
            case "admob_1":
                // Logs the flag before returning it; AdMob state is read from the wrapper built in
                // Init.
                Debug.Log(admob_1Ad.isLoaded);
                return admob_1Ad.isLoaded;
            case "admob_2":
                Debug.Log(admob_2Ad.isLoaded);
                return admob_2Ad.isLoaded;
            case "admob_3":
                Debug.Log(admob_3Ad.isLoaded);
                return admob_3Ad.isLoaded;
            case "applovin":
                return AppLovin_Ads.Instance.IsRewardLoaded;
            case "vungle":
                return vungle_Ad.isLoaded;
            case "unity":
                return unity_Ad.isLoaded;
            default:
                return false;
        }
    }

    public void ShowAd(string AdType, string AdId)
    {
        // Only the Vungle and Unity wrappers take the ad unit id when showing; the others play
        // whatever they loaded.
        switch (AdType)
        {
            case "facebook_1":
                Fb_Reward1.Instance.ShowAd();
                break;
            case "facebook_2":
                Fb_Reward2.Instance.ShowAd();
                break;
            case "facebook_3":
                Fb_Reward3.Instance.ShowAd();
                break;
            case "admob_1":
                admob_1Ad.ShowAd();
                break;
            case "admob_2":
                admob_2Ad.ShowAd();
                break;
            case "admob_3":
                admob_3Ad.ShowAd();
                break;
            case "applovin":
                AppLovin_Ads.Instance.ShowRewardAd();
                break;
            case "vungle":
                vungle_Ad.ShowAd(AdId);
                break;
            case "unity":
                unity_Ad.ShowAd(AdId);
                break;

            default:
                break;
        }
    }

    public void LoadRewardAd()
    {
        // Each call starts a separate coroutine on AdMgr, which hosts the loop because this class
        // has no StartCoroutine of its own.
        AdMgr.Instance.StartCoroutine(AdsTimeOut());
    }

    public void ShowRewardAd()
    {
        // Walks adArr in priority order and shows the first ready network with its id. If none is
        // ready, nothing is shown and no load is started.
        for (int i = 0; i < adArr.Count; i++)
        {
            Debug.Log(adArr[i].Key + isLoaded(adArr[i].Key));
            if (isLoaded(adArr[i].Key))
            {
                Debug.Log(adArr[i].Key + isLoaded(adArr[i].Key));
                ShowAd(adArr[i].Key, adArr[i].Value);
                break;
            }
        }
    }

    IEnumerator AdsTimeOut()
    {
        Debug.Log("Reward Ads 循环加载");
        // With adArr = [a, b]: load a, wait five seconds, check a; load b, wait, check b. At the
        // last index i is set to -1, so the increment returns it to 0 and a is requested again.
        // Cycling stops only when the network just requested is ready, and an empty list ends the
        // coroutine at once.
        for (int i = 0; i < adArr.Count; i++)
        {
            Debug.Log("Reward Ads:" + adArr[i].Key + " value:" + adArr[i].Value);
            Debug.Log("TimeTime load reward ad：" + Time.time + " key:" + adArr[i].Key);
            LoadAd(adArr[i].Key, adArr[i].Value);
            yield return new WaitForSeconds(5);
            Debug.Log("TimeTime load reward ad after 3s：" + Time.time + " key:" + adArr[i].Key);
            // The AdMob wrappers drop repeat LoadAd calls while a request is pending or an ad is
            // loaded, so a network requested again on a later pass keeps its earlier result.
            if (isLoaded(adArr[i].Key))
            {
                Debug.Log("Reward Ads yield break");
                yield break;
            }
            if(i==adArr.Count-1)
            {
                i = -1;
            }
        }
    }

    public bool IsRewardVideoAdLoaded()
    {
        // Returns true as soon as any listed network reports ready, whatever its position; an
        // empty adArr gives false.
        for (int i = 0; i < adArr.Count; i++)
        {
            if (isLoaded(adArr[i].Key))
            {
                return true;
            }

        }
        return false;
    }
}
