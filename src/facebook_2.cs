/*
 * Second interstitial slot, with the same flow as the first: flags gate LoadAd, and each load
 * disposes the old ad and builds a new one for the given id. A "no fill" failure holds isLoading
 * at true through a 600-second coroutine run on AdMgr.Instance, and LoadAd stays blocked until the
 * coroutine clears it. On close, both flags reset and the InterAd_Ctrl instance taken in Start is
 * asked to reload.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using AudienceNetwork;
using System;
using System.Linq;
public class facebook_2 : MonoBehaviour
{
    public static facebook_2 Instance;
    private InterstitialAd fbInter;
    public bool isLoading;
    public bool isLoaded;
    private string DebugTag = "InterAd ";
    private InterAd_Ctrl interAd;
    private void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
        }
    }
    // Use this for initialization
    void Start()
    {
        interAd = InterAd_Ctrl.Instance;
    }
    /// <summary>
    /// 加载广告
    /// </summary>
    /// <returns></returns>
    public void LoadAd(string AdId)
    {
        if (isLoading || isLoaded)
        {
            return;
        }
        Debug.Log(DebugTag + " fb two is loading");
        isLoading = true;
        if (fbInter != null) fbInter.Dispose();
        fbInter = new InterstitialAd(AdId);
        fbInter.Register(this.gameObject);

        // callbacks
        fbInter.InterstitialAdDidLoad = (() =>
        {
            Debug.Log(DebugTag + "FB two ad loaded.");
            isLoaded = true;
            isLoading = false;
        });
        fbInter.InterstitialAdDidFailWithError = ((error) =>
        {
            Debug.Log(DebugTag + "FB two ad failed to load with error: " + error);
            isLoaded = false;
            isLoading = false;
            // Matching on the lowered text is case-insensitive, so "No Fill" triggers the wait as
            // well.
            if (error.ToLower().Contains("no fill"))
            {
                Debug.Log(DebugTag + "FB two ad failed with no fill then wait for 600f");
                isLoading = true;
                AdMgr.Instance.StartCoroutine(FbOneDelay600SRequest());
            }
            // Logged on every failure, whether or not the no-fill wait was started.
            Debug.Log(DebugTag + "FB two ad failed ");
        });
        fbInter.InterstitialAdDidClose = (() =>
        {
            isLoaded = false;
            isLoading = false;
            Debug.Log(DebugTag + "FB two ad closed.");
            interAd.LoadInterAd();
        });
        // load ads
        fbInter.LoadAd();
    }
    IEnumerator FbOneDelay600SRequest()
    {
        yield return new WaitForSeconds(600);
        // Only unblocks LoadAd; no new request is made until some caller calls LoadAd again.
        isLoading = false;
    }
    /// <summary>
    /// 播放广告
    /// </summary>
    public void ShowAd()
    {
        Debug.Log(DebugTag + "FB two show");
        fbInter.Show();
    }
}
