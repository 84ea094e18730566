/*
 * Loads and shows one Audience Network banner of the 50-height size, with flags that stop a second
 * load while one is pending or ready. LoadAd creates a new AdView each time the flags allow it,
 * and ShowAd and HideAd act on the most recent view. HideAd disposes the view and clears both
 * flags, so showing it again needs a fresh LoadAd.
 */
using UnityEngine;
using AudienceNetwork;
using AudienceNetwork.Utility;
public class Fb_Banner1 : MonoBehaviour
{
    public static Fb_Banner1 Instance;
    private AdView fbBanner;
    public bool isLoading;
    public bool isLoaded;
    private string DebugTag = "FbBannerAd ";
    private void Awake()
    {
        Debug.Log("Banner fb banner1 Awake");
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
        Debug.Log("banner fb_banner1 LoadAd");
        if (isLoading || isLoaded)
        {
            return;
        }
        Debug.Log(DebugTag + " fb banner one is loading");
        isLoading = true;
        fbBanner = new AdView(AdId, AdSize.BANNER_HEIGHT_50);
        fbBanner.Register(this.gameObject);

        // callbacks
        fbBanner.AdViewDidLoad = (() =>
        {
            Debug.Log(DebugTag + "fb banner one ad loaded.");
            isLoaded = true;
            isLoading = false;
        });
        // On failure the view is disposed and both flags are cleared, so the next LoadAd builds a
        // new view.
        fbBanner.AdViewDidFailWithError = ((error) =>
        {
            Debug.Log(DebugTag + "fb banner one ad failed to load with error: " + error);
            isLoaded = false;
            isLoading = false;
            fbBanner.Dispose();
        });
        // load ads
        fbBanner.LoadAd();
    }
    /// <summary>
    /// 播放广告
    /// </summary>
    public void ShowAd()
    {
        Debug.Log(DebugTag + "fb banner one show");
        Debug.Log("banner Camera Height:" + Camera.main.pixelRect.height + "" +
          " AdUtility.height():" + AdUtility.height());
        // The banner is placed using AdUtility.height(), the same value logged above next to the
        // camera height.
        fbBanner.Show(AdUtility.height());
    }
    public void HideAd()
    {
        Debug.Log(DebugTag + "fb banner one hide");
        Debug.Log("banner Camera Height:" + Camera.main.pixelRect.height + "" +
          " AdUtility.height():" + AdUtility.height());
        isLoaded = false;
        isLoading = false;
        fbBanner.Dispose();
    }
}
