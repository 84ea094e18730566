using System;
using UnityEngine;

/// <summary>
/// Wraps one AdMob interstitial. After a close it asks InterAd_Ctrl to load the next advert.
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
        // This guard blocks both a second request while one is in flight and a reload while an
        // unshown advert is waiting.
        if (isLoading || isLoaded)
            return;
        // The controller is captured here because the close handler calls it. ShowAd before any
        // LoadAd would find admobInter null.
        interAd = InterAd_Ctrl.Instance;
        Debug.Log(DebugTag + "admob_1 one is loading");
        isLoading = true;
        // A new InterstitialAd is built on every load. The handlers attach to this new object
        // only, so events from an earlier instance still reach this wrapper only if that instance
        // raises them.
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

    /// <summary>
    /// Clearing both flags before LoadInterAd is required. Otherwise the guard in LoadAd would
    /// reject the reload.
    /// </summary>
    private void InterstitialOnOnAdCloseOne(object sender, EventArgs eventArgs)
    {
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

/// <summary>
/// Same flow as admob_1, but with its own state and ad unit.
/// </summary>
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
        isLoaded = false;
        isLoading = false;
        Debug.Log(DebugTag + "admob_2 closed");
        // Clearing both flags before LoadInterAd is required. Otherwise the guard in LoadAd would
        // reject the reload.
        interAd.LoadInterAd();
    }

    public void ShowAd()
    {
        Debug.Log(DebugTag + "admob_2 show");
        admobInter.Show();

    }
}

/// <summary>
/// Same flow as admob_1, but with its own state and ad unit.
/// </summary>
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
        // Clearing both flags before LoadInterAd is required. Otherwise the guard in LoadAd would
        // reject the reload.
        interAd.LoadInterAd();
    }

    public void ShowAd()
    {
        Debug.Log(DebugTag + "admob_3 show");
        admobInter.Show();
    }
}
