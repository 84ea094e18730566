/*
 * Loads one AdMob banner anchored at the bottom of the screen and keeps isLoading and isLoaded in
 * step with the SDK callbacks. LoadBanner creates the BannerView, attaches the handlers and sends
 * the request. The load-failed and closed callbacks clear both flags, so a later LoadBanner call
 * builds a new view. ShowAd and HideAd act on whichever view the latest LoadBanner created.
 */
using System;
using GoogleMobileAds.Api;
using UnityEngine;

public class Admob_Banner1 : MonoBehaviour
{
    /// <summary>
    /// Set by the first instance to wake; later instances leave it unchanged.
    /// </summary>
    public static Admob_Banner1 Instance;
    private BannerView bannerView;

    public bool isLoading = false;
    public bool isLoaded = false;

    private string DebugTag = "Admob BannerAd ";

    void Awake()
    {
        Debug.Log("Banner admob banner1 Awake");
        if (Instance == null)
        {
            Instance = this;
        }
    }

    void Start()
    {
    }

    public void LoadBanner(string AdId)
    {
        Debug.Log("banner admob_banner1 LoadAd");
        // Prevents stacked requests: while a request is in flight or a banner is loaded, the call
        // does nothing until the failed or closed callback resets the flags.
        if (isLoading || isLoaded) return;
        Debug.Log(DebugTag + " admob banner one is loading");
        isLoading = true;
        Debug.Log("Banner AdPosition.Bottom:" + AdPosition.Bottom);

        #region Banner callback handlers

        bannerView = new BannerView(AdId, AdSize.Banner, AdPosition.Bottom);
        // Called when an ad request has successfully loaded.
        bannerView.OnAdLoaded += HandleOnAdLoaded;
        // Called when an ad request failed to load.
        bannerView.OnAdFailedToLoad += HandleOnAdFailedToLoad;
        // Called when an ad is clicked.
        bannerView.OnAdOpening += HandleOnAdOpened;
        // Called when the user returned from the app after an ad click.
        bannerView.OnAdClosed += HandleOnAdClosed;
        // Called when the ad click caused the user to leave the application.
        bannerView.OnAdLeavingApplication += HandleOnAdLeavingApplication;

        #endregion
        // Load a banner ad.
        var request = new AdRequest.Builder().Build();
        bannerView.LoadAd(request);
    }

    #region Banner callback handlers

    public void HandleOnAdLoaded(object sender, EventArgs args)
    {
        isLoaded = true;
        isLoading = false;
        Debug.Log(DebugTag + " HandleAdLoaded event received");
    }

    public void HandleOnAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        isLoaded = false;
        isLoading = false;
        Debug.Log(DebugTag + " HandleFailedToReceiveAd event received with message: " + args.Message);
    }

    public void HandleOnAdOpened(object sender, EventArgs args)
    {
        Debug.Log(DebugTag + " HandleAdOpened event received");
    }

    public void HandleOnAdClosed(object sender, EventArgs args)
    {
        // Clearing isLoaded here means the next LoadBanner call replaces the view instead of
        // returning early.
        isLoaded = false;
        isLoading = false;
        Debug.Log(DebugTag + " HandleAdClosed event received");
    }

    public void HandleOnAdLeavingApplication(object sender, EventArgs args)
    {
        Debug.Log(DebugTag + " HandleAdLeavingApplication event received");
    }

    #endregion

    public void ShowAd()
    {
        Debug.Log(DebugTag + " show");
        // Acts on the view from the latest LoadBanner call, so LoadBanner must have run at least
        // once.
        bannerView.Show();
    }

    public void HideAd()
    {
        Debug.Log(DebugTag + " hide");
        bannerView.Hide();
    }
}
