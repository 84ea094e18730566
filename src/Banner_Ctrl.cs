/*
 * Routes banner ads to one of two networks chosen by a type key. A caller fills adArr with type/id
 * pairs in priority order, then LoadBannerAd starts a coroutine on AdMgr that requests each entry
 * in turn until one reports loaded. ShowBannerAd and HideBannerAd scan the same list and act on
 * the first entry whose network reports loaded. Unknown type keys do nothing, and isLoaded reports
 * false for them.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
public class Banner_Ctrl
{
    /// <summary>
    /// Key is the network type string matched by the switch methods; Value is the ad id handed to
    /// that network's loader. List order sets priority.
    /// </summary>
    public List<KeyValuePair<string, string>> adArr = null;
    /// <summary>
    /// Set by the first Init call, so later calls log nothing.
    /// </summary>
    bool BannerAd_1init = false;
    static Banner_Ctrl instance;
    Banner_Ctrl()
    {
 
    }
    public static Banner_Ctrl Instance
    {
        get
        {
            // Created on first access; the private constructor keeps other code from making a
            // second instance.
            if(instance == null)
            {
                instance = new Banner_Ctrl();
            }
            return instance;
        }
    }
    public void Init()
    {
        if (!BannerAd_1init)
        {

            {
                Debug.Log("banner初始化");
                BannerAd_1init = true;
            }
        
        }
    }

    public void LoadBanAd(string AdType, string AdId)
    {
        Debug.Log("banner LoadBanAd");
        switch (AdType)
        {
            case "facebook_1":
                Debug.Log("banner facebook_1");
                Fb_Banner1.Instance.LoadAd(AdId);
                break;
            case "admob_1":
                Admob_Banner1.Instance.LoadBanner(AdId);
               
                break;
        }
    }

    public bool isLoaded(string AdType)
    {
        switch (AdType)
        {
            case "facebook_1":
                if (Fb_Banner1.Instance.isLoaded)
                {
                    return true;
                }
                return false;
            case "admob_1":
                if (Admob_Banner1.Instance.isLoaded)
                {
                    return true;
                }
                return false;
        }

        return false;
    }
    

    public void ShowAd(string AdType)
    {
        switch (AdType)
        {

            case "facebook_1":
                Fb_Banner1.Instance.ShowAd();

                break;
            case "admob_1":
                Admob_Banner1.Instance.ShowAd();
        
                break;
        }
    }
 
    /// <summary>
    /// The coroutine needs a MonoBehaviour to run on, so it uses AdMgr's. Each call starts another
    /// independent loop.
    /// </summary>
    public void LoadBannerAd()
    {
        AdMgr.Instance.StartCoroutine(AdsTimeOut());
    }
    public void ShowBannerAd()
    {
        if (adArr != null)
        {
            // Only the first loaded entry is shown, so a loaded higher-priority network wins over
            // later ones.
            for (int i = 0; i < adArr.Count; i++)
                {
                    if (isLoaded(adArr[i].Key))
                    {
                        ShowAd(adArr[i].Key);
                        break;
                    }
                }
        }
            
    }
    public void HideBannerAd()
    {
        if (adArr != null)
        {
            for (int i = 0; i < adArr.Count; i++)
            {
                // Picks the same first loaded entry that ShowBannerAd would have shown.
                if (isLoaded(adArr[i].Key))
                {
                    HideAd(adArr[i].Key);
                    break;
                }
            }
    }
}
    public void HideAd(string AdType)
    {
        switch (AdType)
        {

            case "facebook_1":
                Fb_Banner1.Instance.HideAd();

                break;
            case "admob_1":
                Admob_Banner1.Instance.HideAd();

                break;
        }
    }
    /// <summary>
    /// Requests entries one at a time, 30 seconds apart, and stops once the entry just requested
    /// reports loaded. A null or empty list ends it at once.
    /// </summary>
    IEnumerator AdsTimeOut()
    {
        Debug.Log("Banner Ads 循环加载&广告数量：" + (adArr != null ? adArr.Count : 0));
        if (adArr != null)
        {
            for (int i = 0; i < adArr.Count; i++)
            {
                Debug.Log("Banners i:" + i + " key:" + adArr[i].Key + " value:" + adArr[i].Value);
                LoadBanAd(adArr[i].Key, adArr[i].Value);
                yield return new WaitForSeconds(30.0f);
                Debug.Log("TimeTime load Banner ad after 5s：" + Time.time + " key:" + adArr[i].Key);
                if (isLoaded(adArr[i].Key))
                {
                    Debug.Log("Banner Ads yield break");
                    yield break;
                }
                if (i == (adArr.Count - 1))
                {
                    Debug.Log("Banner i:" + i + " i = -1");
                    // The loop's increment turns -1 into 0, so with two entries the order runs 0,
                    // 1, 0, 1 until one loads.
                    i = -1;
                }
            }
        }
    }

}
