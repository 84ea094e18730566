/*
 * Holds three AdMob interstitial wrappers and the InterAd_Ctrl singleton, which chooses among them
 * and among the Facebook and AppLovin interstitials by string key. Each wrapper builds a fresh
 * InterstitialAd for every accepted load and sets isLoading and isLoaded from its callbacks. When
 * an ad is closed, the wrapper calls LoadInterAd on the controller, which starts a new load cycle
 * over adArr on AdMgr. The controller's LoadAd, isLoaded and ShowAd map one key to one network,
 * and ShowInterAd and the load loop walk adArr through them. adArr must be filled, and Init
 * called, before any AdMob key is used.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One AdMob interstitial slot; admob_2 and admob_3 differ from it only in their log text.
/// </summary>
public class admob_1
{
    private GoogleMobileAds.Api.InterstitialAd admobInter;
    public bool isLoading;
    public bool isLoaded;
    private InterAd_Ctrl interAd;
    private string DebugTag = "InterAd ";
    public void LoadAd(string AdId)
    {
        // A second call while a request is pending or an ad is ready is dropped, so the load loop
        // can call this on every pass without creating extra requests.
        if (isLoading || isLoaded)
            return;
        // Captured here for the close handler, which uses it to start the next load cycle.
        interAd = InterAd_Ctrl.Instance;
        Debug.Log(DebugTag + "admob_1 one is loading");
        isLoading = true;
        // Each accepted load makes a new InterstitialAd with its own handlers, and this field is
        // replaced by it.
        admobInter = new GoogleMobileAds.Api.InterstitialAd(AdId);
        admobInter.OnAdLoaded += InterstitialOnOnAdLoadedOne;
        admobInter.OnAdClosed += InterstitialOnOnAdCloseOne;
        admobInter.OnAdFailedToLoad += InterstitialOnOnAdFailedToLoadOne;

        GoogleMobileAds.Api.AdRequest request = new GoogleMobileAds.Api.AdRequest.Builder().Build();
        admobInter.LoadAd(request);
    }
    private void InterstitialOnOnAdFailedToLoadOne(object sender, GoogleMobileAds.Api.AdFailedToLoadEventArgs adFailedToLoadEventArgs)
    {
        isLoaded = false;
        isLoading = false;
        Debug.Log(DebugTag + "admob_1 ad failed : " + adFailedToLoadEventArgs.Message);
    }

    private void InterstitialOnOnAdLoadedOne(object sender, EventArgs eventArgs)
    {
        isLoaded = true;
        isLoading = false;
        Debug.Log(DebugTag + "admob_1  success");
    }

    private void InterstitialOnOnAdCloseOne(object sender, EventArgs eventArgs)
    {
        // Closing ends this ad's life: both flags clear, so the next LoadAd call passes the guard,
        // and the controller's load loop restarts from the head of adArr.
        isLoaded = false;
        isLoading = false;
        Debug.Log(DebugTag + "admob_1 closed");
        interAd.LoadInterAd();
    }

    public void ShowAd()
    {
        Debug.Log(DebugTag + "admob_1 show");
        admobInter.Show();

    }
}

public class admob_2
{
    private GoogleMobileAds.Api.InterstitialAd admobInter;
    public bool isLoading;
    public bool isLoaded;
    private InterAd_Ctrl interAd;
    private string DebugTag = "InterAd ";
    public void LoadAd(string AdId)
    {
        if (isLoading || isLoaded)
            return;
        interAd = InterAd_Ctrl.Instance;
        Debug.Log(DebugTag + "admob_2 one is loading");
        isLoading = true;
        admobInter = new GoogleMobileAds.Api.InterstitialAd(AdId);
        admobInter.OnAdLoaded += InterstitialOnOnAdLoadedOne;
        admobInter.OnAdClosed += InterstitialOnOnAdCloseOne;
        admobInter.OnAdFailedToLoad += InterstitialOnOnAdFailedToLoadOne;

        Debug.Log(DebugTag + "admob_2 one Load");

        GoogleMobileAds.Api.AdRequest request = new GoogleMobileAds.Api.AdRequest.Builder().Build();
        admobInter.LoadAd(request);
    }
    private void InterstitialOnOnAdFailedToLoadOne(object sender, GoogleMobileAds.Api.AdFailedToLoadEventArgs adFailedToLoadEventArgs)
    {
        isLoaded = false;
        isLoading = false;
        Debug.Log(DebugTag + "admob_2 ad failed : " + adFailedToLoadEventArgs.Message);
    }

    private void InterstitialOnOnAdLoadedOne(object sender, EventArgs eventArgs)
    {
        isLoaded = true;
        isLoading = false;
        Debug.Log(DebugTag + "admob_2 loaded success");
    }

    private void InterstitialOnOnAdCloseOne(object sender, EventArgs eventArgs)
    {
        // As in admob_1, a dismissed interstitial immediately starts the next load cycle.
        isLoaded = false;
        isLoading = false;
        Debug.Log(DebugTag + "admob_2 closed");
        interAd.LoadInterAd();
    }

    public void ShowAd()
    {
        Debug.Log(DebugTag + "admob_2 show");
        admobInter.Show();

    }
}

public class admob_3
{
    private GoogleMobileAds.Api.InterstitialAd admobInter;
    public bool isLoading;
    public bool isLoaded;
    private InterAd_Ctrl interAd;
    private string DebugTag = "InterAd ";
    public void LoadAd(string AdId)
    {
        if (isLoading || isLoaded)
            return;
        interAd = InterAd_Ctrl.Instance;
        Debug.Log(DebugTag + "admob_3 one is loading");
        isLoading = true;
        admobInter = new GoogleMobileAds.Api.InterstitialAd(AdId);
        admobInter.OnAdLoaded += InterstitialOnOnAdLoadedOne;
        admobInter.OnAdClosed += InterstitialOnOnAdCloseOne;
        admobInter.OnAdFailedToLoad += InterstitialOnOnAdFailedToLoadOne;

        GoogleMobileAds.Api.AdRequest request = new GoogleMobileAds.Api.AdRequest.Builder().Build();
        admobInter.LoadAd(request);
    }
    private void InterstitialOnOnAdFailedToLoadOne(object sender, GoogleMobileAds.Api.AdFailedToLoadEventArgs adFailedToLoadEventArgs)
    {
        isLoaded = false;
        isLoading = false;
        Debug.Log(DebugTag + "admob_3 ad failed : " + adFailedToLoadEventArgs.Message);
    }

    private void InterstitialOnOnAdLoadedOne(object sender, EventArgs eventArgs)
    {
        isLoaded = true;
        isLoading = false;
        Debug.Log(DebugTag + "admob_3 loaded success");
    }

    private void InterstitialOnOnAdCloseOne(object sender, EventArgs eventArgs)
    {
        isLoaded = false;
        isLoading = false;
        Debug.Log(DebugTag + "admob_3 closed");
        interAd.LoadInterAd();
    }

    public void ShowAd()
    {
        Debug.Log(DebugTag + "admob_3 show");
        admobInter.Show();
    }
}

/// <summary>
/// Drives interstitials across the networks listed in adArr; the list order is the priority for
/// both loading and showing, as in RewardAd_Ctrl.
/// </summary>
public class InterAd_Ctrl
{
    /// <summary>
    /// Ordered pairs of network key and ad unit id. The key selects a case in LoadAd, isLoaded and
    /// ShowAd, and the id goes to that network's LoadAd; the AppLovin call takes no id.
    /// </summary>
    public List<KeyValuePair<string, string>> adArr;
    private admob_1 admob_1Ad;
    private admob_2 admob_2Ad;
    private admob_3 admob_3Ad;
    static InterAd_Ctrl instance;

    /// <summary>
    /// Created on first access; the AdMob wrappers reach the controller through this property.
    /// </summary>
    public static InterAd_Ctrl Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new InterAd_Ctrl();
            }
            return instance;
        }
    }

    /// <summary>
    /// Creates the AdMob wrappers once; the Facebook and AppLovin ones live in the scene.
    /// </summary>
    public void Init()
    {
        if (admob_1Ad == null)
        {
            admob_1Ad = new admob_1();
            admob_2Ad = new admob_2();
            admob_3Ad = new admob_3();
        }
    }

    public void LoadAd(string AdType, string AdId)
    {
        // Unknown keys fall through with no action. The Facebook and AppLovin objects are reached
        // through their own Instance properties, not through fields here.
        switch (AdType)
        {
            case "facebook_1":
                facebook_1.Instance.LoadAd(AdId);
                break;
            case "facebook_2":
                facebook_2.Instance.LoadAd(AdId);
                break;
            case "facebook_3":
                facebook_3.Instance.LoadAd(AdId);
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
                AppLovin_Ads.Instance.LoadInterAd();
                break;
        }
    }

    public bool isLoaded(string AdType)
    {
        switch (AdType)
        {
            case "facebook_1":
                return facebook_1.Instance.isLoaded;
            case "facebook_2":
                return facebook_2.Instance.isLoaded;
            case "facebook_3":
                return facebook_3.Instance.isLoaded;
            case "admob_1":
                return admob_1Ad.isLoaded;
            case "admob_2":
                return admob_2Ad.isLoaded;
            case "admob_3":
                return admob_3Ad.isLoaded;
            case "applovin":
                return AppLovin_Ads.Instance.IsInterLoaded;
            default:
                // An unrecognised key counts as not loaded, so ShowInterAd skips it and the load
                // loop moves on after its five-second wait.
                return false;
        }
    }

    public void ShowAd(string AdType)
    {
        switch (AdType)
        {
            case "facebook_1":
                facebook_1.Instance.ShowAd();
                break;
            case "facebook_2":
                facebook_2.Instance.ShowAd();
                break;
            case "facebook_3":
                facebook_3.Instance.ShowAd();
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
                AppLovin_Ads.Instance.ShowInterAd();
                break;
        }
    }

    /// <summary>
    /// Starts a load loop on AdMgr, which can run coroutines.
    /// </summary>
    public void LoadInterAd()
    {
        // Each call starts a separate coroutine, which runs on the AdMgr instance.
        AdMgr.Instance.StartCoroutine(AdsTimeOut());
    }

    /// <summary>
    /// Shows the first loaded network in list order; with none loaded nothing happens.
    /// </summary>
    public void ShowInterAd()
    {
        // List order sets priority: if two entries are ready, the one at the lower index is shown
        // and the other stays loaded for a later call.
        for (int i = 0; i < adArr.Count; i++)
        {
            if (isLoaded(adArr[i].Key))
            {
                ShowAd(adArr[i].Key);
                break;
            }
        }
    }

    /// <summary>
    /// Tries each network in turn, 5 seconds a load, until one reports loaded.
    /// </summary>
    IEnumerator AdsTimeOut()
    {
        // Trace with three entries: load 0, wait, check 0; load 1, wait, check 1; load 2, wait,
        // check 2. At that point i becomes -1, and the loop's increment brings it back to 0. The
        // loop keeps cycling until the network just requested reports loaded, and an empty adArr
        // ends it at once.
        for (int i = 0; i < adArr.Count; i++)
        {
            Debug.Log("Inter Ads:" + adArr[i].Key + " value:" + adArr[i].Value);
            LoadAd(adArr[i].Key, adArr[i].Value);
            yield return new WaitForSeconds(5);
            // Only the entry requested on this pass is checked; an entry from an earlier pass that
            // finishes loading later does not stop the loop.
            if (isLoaded(adArr[i].Key))
            {
                yield break;
            }
            if (i == adArr.Count - 1)
            {
                i = -1;
            }
        }
    }
}
