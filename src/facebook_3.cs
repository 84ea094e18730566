/*
 * Third interstitial slot, run the same way as the other two, with its own static Instance and
 * flags. LoadAd returns early while an ad is pending or ready; otherwise it replaces the ad and
 * wires the load, fail and close callbacks. A failure whose text contains "no fill" keeps
 * isLoading set for 600 seconds through a coroutine on AdMgr.Instance. Close resets the flags and
 * calls LoadInterAd on the InterAd_Ctrl instance fetched in Start.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using AudienceNetwork;
using System;
using System.Linq;
public class facebook_3 : MonoBehaviour
{
    public static facebook_3 Instance;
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
        Debug.Log(DebugTag + " fb three is loading");
        isLoading = true;
        if (fbInter != null) fbInter.Dispose();
        fbInter = new InterstitialAd(AdId);
        fbInter.Register(this.gameObject);

        // callbacks
        fbInter.InterstitialAdDidLoad = (() =>
        {
            Debug.Log(DebugTag + "FB three ad loaded.");
            isLoaded = true;
            isLoading = false;
        });
        fbInter.InterstitialAdDidFailWithError = ((error) =>
        {
            Debug.Log(DebugTag + "FB onw ad failed to load with error: " + error);
            isLoaded = false;
            isLoading = false;
            // The check runs on lowered text, so any capitalisation of "no fill" starts the wait.
            if (error.ToLower().Contains("no fill"))
            {
                Debug.Log(DebugTag + "FB three ad failed with no fill then wait for 600f");
                isLoading = true;
                AdMgr.Instance.StartCoroutine(FbOneDelay600SRequest());
            }
        });
        fbInter.InterstitialAdDidClose = (() =>
        {
            isLoaded = false;
            isLoading = false;
            Debug.Log(DebugTag + "FB three ad closed.");
            interAd.LoadInterAd();
        });
        // load ads
        fbInter.LoadAd();
    }
    IEnumerator FbOneDelay600SRequest()
    {
        yield return new WaitForSeconds(600);
        // Clearing the flag only allows the next LoadAd call through; nothing reloads here.
        isLoading = false;
    }
    /// <summary>
    /// 播放广告
    /// </summary>
    public void ShowAd()
    {
        Debug.Log(DebugTag + "FB three show");
        fbInter.Show();
    }
}
