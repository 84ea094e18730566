/*
 * Fetches the ad mediation config from a server and exposes it as static lists and tuning values.
 * Awake stores the first-launch time, resets the lists via InitConfig and seeds default values. It
 * then requests the config with a cached country code, or first looks the country up, retrying
 * every 10 seconds while offline. LoadProcess(url) parses the JSON into per-format lists of
 * network name and ad unit ID plus the conf values, then calls AdMgr.Instance.GetArr() whether or
 * not parsing succeeded.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using SimpleJSON;
using UnityEngine;

/// <summary>
/// All state is static and shared by the whole app; each Awake calls InitConfig, which replaces the
/// lists, so a second instance would discard the config loaded by the first.
/// </summary>
public class ServerConfig : MonoBehaviour
{

    // 新用户不显示广告的时间
    private static string NewUserNoAdTimeKey = "noadtime";
    // Native FB拒绝后 MV转化的概率
    private static string NativeFBMissClickPrKey = "nfmcpr";
    // Native MV拒绝后FB转化的概率
    private static string NativeMVMissClickPrKey = "nmmcpr";
    // 插屏时间间隔
    private static string InterAdsInteralKey = "interadsinteral";
    // Pass Time
    private static string Gift_TimeKey = "gift_time";
    // 插屏广告展示的次数限制
    private static string InteradscountKey = "interadscount";
    // 新用户若干天内不显示广告
    private static string NewUserNoAdDayKey = "noadday";
    // 广告break开关 0为开   1 为关
    private static string AdBreak_Key = "AdBreak";
    //广告break时长
    private static string AdBreakTime_Key = "AdBreak_time";
    // Banner开关 0 隐藏banner
    private static string GetBanner_Key = "Banner_Switch";
    // Banner开始计时时间，默认90s
    private static string BannerStartShow_Key = "banneradsinteral";
    // AD_INTER_KEY
    private static string AD_INTER_KEY = "int";
    // AD_REWARDVIDEO_KEY
    private static string AD_REWARDVIDEO_KEY = "rew";
    /// <summary>
    /// JSON key of the native ad array in the server response, read alongside int, rew and ban.
    /// </summary>
    private static string AD_NATIVE_KEY = "nat";
    // AD_BANNER_KEY
    private static string AD_BANNER_KEY = "ban";
    // App_Config_KEY
    private static string App_Config_KEY = "conf";

    private static string CC_COUNTRY_CODE = "country_code";

    /// <summary>
    /// Server-provided ad sources per format as (long network name, ad unit ID) pairs in response
    /// order; empty until a response parses, and emptied again only by InitConfig.
    /// </summary>
    public static List<KeyValuePair<string, string>> InterArr;
    public static List<KeyValuePair<string, string>> RewardvideoArr;
    public static List<KeyValuePair<string, string>> NativeArr;
    public static List<KeyValuePair<string, string>> BannerArr;

    /// <summary>
    /// Tuning values seeded in Awake and overwritten from the conf object once a response parses,
    /// so a key absent from conf no longer keeps its seeded value.
    /// </summary>
    public static int NativeFBMissClickPr { get; private set; }
    public static int NativeMVMissClickPr { get; private set; }
    public static int NewUserNoAdTime { get; private set; }
    public static int InterAdsInteral { get; private set; }
    public static int Gift_Time { get; private set; }
    public static int Interadscount { get; private set; }
    public static int NewUserNoAdDay { get; private set; }
    public static int AdBreak_Switch { get; private set; }
    public static float AdBreak_Time { get; private set; }
    public static int GetBanner { get; private set; }
    public static int BannerStartShow { get; private set; }

    /// <summary>
    /// Fallbacks rebuilt from Config_Android on each InitConfig, keyed facebook_1 and, except for
    /// native, admob_1, matching values in ADNameMap.
    /// </summary>
    private static List<KeyValuePair<string, string>> InterDefaultArr;
    private static List<KeyValuePair<string, string>> RewardvideoDefaultArr;
    private static List<KeyValuePair<string, string>> NativeDefaultArr;
    private static List<KeyValuePair<string, string>> BannerDefaultArr;

    /// <summary>
    /// Translates the short names used in the response into the long names stored in the lists; a
    /// source whose name is not a key here is dropped, e.g. am2 becomes admob_2.
    /// </summary>
    private static Dictionary<string, string> ADNameMap = new Dictionary<string, string> {
        { "fb1","facebook_1"},
        { "fb2","facebook_2"},
        { "fb3","facebook_3"},
        { "am1","admob_1"},
        { "am2","admob_2"},
        { "am3","admob_3"},
        { "un","unity"},
        { "al","applovin"},
        { "vu","vungle"},
        { "mv","mobvista"},
    };

    /// <summary>
    /// Returns the server list when it has entries, else the default list; both are null until
    /// InitConfig has run, so calling this before Awake throws NullReferenceException.
    /// </summary>
    public static List<KeyValuePair<string, string>> GetInterAdConfig()
    {
        Debug.Log(InterArr.Count);
        // A response whose int entries all have unknown names also leaves this list empty and
        // selects the defaults.
        if (InterArr.Count == 0)
        {
            return InterDefaultArr;
        }
        return InterArr;
    }

    public static List<KeyValuePair<string, string>> GetRewardvideoAdConfig()
    {
        if (RewardvideoArr.Count == 0)
        {
            return RewardvideoDefaultArr;
        }
        return RewardvideoArr;
    }

    /// <summary>
    /// Same fallback rule for native ads, whose default list holds only the facebook_1 entry.
    /// </summary>
    public static List<KeyValuePair<string, string>> GetNativeAdConfig()
    {
        if (NativeArr.Count == 0)
        {
            return NativeDefaultArr;
        }
        return NativeArr;
    }
    public static List<KeyValuePair<string, string>> GetBannerAdConfig()
    {
        if (BannerArr.Count == 0)
        {
            return BannerDefaultArr;
        }
        return BannerArr;
    }

    // Use this for initialization
    void Awake()
    {

        // The install time is written only on first launch, as Unix seconds in string form;
        // EnterGame below is overwritten on every launch.
        if (PlayerPrefs.HasKey("HW_InstallTime"))
        {
            Debug.Log(PlayerPrefs.GetString("HW_InstallTime"));
        }
        else
        {
            PlayerPrefs.SetString("HW_InstallTime", GetSecondsByCurrentTime().ToString());
        }
        Debug.LogError("instillTime" + PlayerPrefs.GetString("HW_InstallTime"));
        PlayerPrefs.SetString("EnterGame", GetSecondsByCurrentTime().ToString());

        // Must run before any request starts: LoadProcess appends to the lists this creates, and
        // the getters read them.
        InitConfig();
        //初始化 
        NativeFBMissClickPr = 0;
        // Seeded after InitConfig and before the request, these hold until a response parses, e.g.
        // 30 for the interstitial interval and 90 for the banner start.
        NativeMVMissClickPr = 0;
        NewUserNoAdTime = 0;
        InterAdsInteral = 30;
        Gift_Time = 60;
        Interadscount = 3;
        NewUserNoAdDay = 3;
        AdBreak_Switch = 0;
        AdBreak_Time = 0;
        GetBanner = 0;
        BannerStartShow = 90;

        Debug.Log("加载服务端信息");
        string newUrl = Config_Android.SERVER_URL;
        // A non-empty cached country skips the lookup; e.g. a stored US gives SERVER_URL +
        // &country=US. Otherwise the country is looked up first, which then starts the same config
        // request.
        if (PlayerPrefs.HasKey("Hw_UserCountryCode") && PlayerPrefs.GetString("Hw_UserCountryCode") != null && PlayerPrefs.GetString("Hw_UserCountryCode") != string.Empty)
        {
            string countryCode = PlayerPrefs.GetString("Hw_UserCountryCode");
            string serverUrl2 = newUrl + "&country=" + countryCode;
            StartCoroutine(LoadProcess(serverUrl2));
        }
        else
        {
            GetCountryCode();
        }
    }

    /// <summary>
    /// Starts each session with empty server lists and freshly built defaults taken from the
    /// Android config class.
    /// </summary>
    void InitConfig()
    {
        InterArr = new List<KeyValuePair<string, string>>();
        RewardvideoArr = new List<KeyValuePair<string, string>>();
        NativeArr = new List<KeyValuePair<string, string>>();
        BannerArr = new List<KeyValuePair<string, string>>();

        InterDefaultArr = new List<KeyValuePair<string, string>>();
        InterDefaultArr.Add(new KeyValuePair<string, string>("facebook_1", Config_Android.AD_DEFAULT_INTER_FB_ID));
        InterDefaultArr.Add(new KeyValuePair<string, string>("admob_1", Config_Android.AD_DEFAULT_INTER_ADMOB_ID));
        RewardvideoDefaultArr = new List<KeyValuePair<string, string>>();
        RewardvideoDefaultArr.Add(new KeyValuePair<string, string>("facebook_1", Config_Android.AD_DEFAULT_REWARDVIDEO_FB_ID));
        RewardvideoDefaultArr.Add(new KeyValuePair<string, string>("admob_1", Config_Android.AD_DEFAULT_REWARDVIDEO_ADMOB_ID));
        NativeDefaultArr = new List<KeyValuePair<string, string>>();
        NativeDefaultArr.Add(new KeyValuePair<string, string>("facebook_1", Config_Android.AD_DEFAULT_NATIVE_FB_ID));
        BannerDefaultArr = new List<KeyValuePair<string, string>>();
        BannerDefaultArr.Add(new KeyValuePair<string, string>("facebook_1", Config_Android.AD_DEFAULT_BANNER_FB_ID));
        BannerDefaultArr.Add(new KeyValuePair<string, string>("admob_1", Config_Android.AD_DEFAULT_BANNER_ADMOB_ID));
    }
    /// <summary>
    /// Waits in 30-second rounds while reachability reports no network, checking again each round
    /// with no limit, then loads the config from url.
    /// </summary>
    public void GetServerNetWork(string url)
    {
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            Debug.Log("网络不可用，等待30秒");
            StartCoroutine(RetryServerNetWork(url));
        }
        else
        {
            StartCoroutine(LoadProcess(url));
        }
    }
    private IEnumerator RetryServerNetWork(string url)
    {
        yield return new WaitForSeconds(30);
        GetServerNetWork(url);
    }
    /// <summary>
    /// Downloads and parses the config: an object with int, rew, nat and ban arrays of {name, val}
    /// entries and a conf object of tuning values.
    /// </summary>
    private IEnumerator LoadProcess(string url)
    {

        Debug.Log("请求服务器信息:" + url);

        WWW request = new WWW(url);
        yield return request;

        String configStr = request.text;
        Debug.Log("AD Config content:" + configStr);
        // An exception stops parsing where it occurs, so lists and values filled before it stay
        // and later ones keep their earlier contents.
        try
        {
            
            var jsonRoot = JSON.Parse(configStr);
            var interArr = jsonRoot[AD_INTER_KEY].AsArray;
            var rewardVideoArr = jsonRoot[AD_REWARDVIDEO_KEY].AsArray;
            var nativeArr = jsonRoot[AD_NATIVE_KEY].AsArray;
            var bannerArr = jsonRoot[AD_BANNER_KEY].AsArray;
            var appArr = jsonRoot[App_Config_KEY];
            // An entry is kept only if its name is in ADNameMap and its val is non-empty; order
            // and duplicates are kept. E.g. [{name:am2,val:X},{name:zz,val:Y}] adds only (admob_2,
            // X).
            foreach (JSONNode node in interArr)
            {
                if (ADNameMap.ContainsKey(node["name"]) && node["val"] != string.Empty && node["val"] != null)
                {
                    // Entries are appended, so a second call in the same session adds to what an
                    // earlier call stored.
                    InterArr.Add(new KeyValuePair<string, string>(ADNameMap[node["name"]], node["val"]));
                }
            }

            foreach (JSONNode node in rewardVideoArr)
            {
                if (ADNameMap.ContainsKey(node["name"]) && node["val"] != string.Empty && node["val"] != null)
                {
                    RewardvideoArr.Add(new KeyValuePair<string, string>(ADNameMap[node["name"]], node["val"]));
                }
            }

            foreach (JSONNode node in nativeArr) 
            {
                if (ADNameMap.ContainsKey(node["name"]) && node["val"] != string.Empty && node["val"] != null)
                {
                    NativeArr.Add(new KeyValuePair<string, string>(ADNameMap[node["name"]], node["val"]));
                }
            }

            foreach (JSONNode node in bannerArr)
            {
                if (ADNameMap.ContainsKey(node["name"]) && node["val"] != string.Empty && node["val"] != null)
                {
                    BannerArr.Add(new KeyValuePair<string, string>(ADNameMap[node["name"]], node["val"]));
                }
            }
            NativeFBMissClickPr = appArr[NativeFBMissClickPrKey].AsInt;
            NativeMVMissClickPr = appArr[NativeMVMissClickPrKey].AsInt;
            NewUserNoAdTime = appArr[NewUserNoAdTimeKey].AsInt;
            InterAdsInteral = appArr[InterAdsInteralKey].AsInt;
            Gift_Time = appArr[Gift_TimeKey].AsInt;
            Interadscount = appArr[InteradscountKey].AsInt;
            NewUserNoAdDay = appArr[NewUserNoAdDayKey].AsInt;
            AdBreak_Switch = appArr[AdBreak_Key].AsInt;
            AdBreak_Time = appArr[AdBreakTime_Key].AsFloat;

            GetBanner = appArr[GetBanner_Key].AsInt;
            BannerStartShow = appArr[BannerStartShow_Key].AsInt;


            Debug.Log("NativeFBMissClickPr" + NativeFBMissClickPr + "NativeMVMissClickPr" + NativeMVMissClickPr + "NewUserNoAdTime" + NewUserNoAdTime + "InterAdsInteral" + InterAdsInteral + "Gift_Time" + Gift_Time + "GetBanner" + GetBanner + " BannerStartShow" + BannerStartShow);
        }
        catch (Exception e)
        {
            Debug.LogError("Server Error:" + e.Message);
        }
        finally
        {
            Debug.Log("AdMgr getArr()");
            // Runs after success or a parse error alike; with empty lists, the getters hand AdMgr
            // the defaults.
            AdMgr.Instance.GetArr();
        }
    }

    /// <summary>
    /// Polls every 10 seconds while offline, then starts the country lookup.
    /// </summary>
    public void GetCountryCode()
    {
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            Debug.Log("网络不可用，等待10秒");
            // Invoke finds the method by its name string, so renaming GetCountryCode requires
            // changing this string too.
            Invoke("GetCountryCode", 10);
        }
        else
        {
            StartCoroutine(LoadProcess());
        }
    }

    /// <summary>
    /// Looks up the country, caches it on success and then always requests the config with a
    /// country parameter.
    /// </summary>
    private IEnumerator LoadProcess()
    {
        Debug.Log("通过网络反向确定国家码");

        string url = "http://cnf.adconfig.example/advertise/getcountry";
        WWW request = new WWW(url);
        yield return request;

        String configStr = request.text;
        // If parsing throws, "-1" is sent as the country and nothing is cached, so the next launch
        // looks the country up again.
        String countryCode = "-1";
        Debug.Log("Country code content:" + configStr);
        try
        {
            var jsonRoot = JSON.Parse(configStr);
            countryCode = jsonRoot[CC_COUNTRY_CODE];
            PlayerPrefs.SetString("Hw_UserCountryCode", countryCode);
        }
        catch (Exception e)
        {
            Debug.LogError("Server Error:" + e.Message);
        }
        string serverUrl = Config_Android.SERVER_URL;
        Debug.Log("CountryCode:" + countryCode);
        serverUrl = serverUrl + "&country=" + countryCode;
        StartCoroutine(LoadProcess(serverUrl));
    }

    /// <summary>
    /// 获取当前时间（单位：秒）返回值Int64
    /// 积累的秒数，例如1435729640
    /// </summary>
    /// <returns></returns>
    public static Int64 GetSecondsByCurrentTime()
    {
        // The int cast drops fractional seconds before widening to Int64, e.g. 1435729640.7
        // seconds gives 1435729640.
        DateTime startTime = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
        return (int)(DateTime.UtcNow - startTime).TotalSeconds;
    }

    /// <summary>
    /// 安全类型转换
    /// </summary>
    /// <param name="val">strVal</param>
    /// <param name="defVal">defaultValue</param>
    /// <returns>int</returns>
    public static int StringToInt(string val, int defVal)
    {
        int v;
        // Returns defVal whenever TryParse fails, which covers null, empty, non-numeric and
        // out-of-range text; e.g. ("12", 5) gives 12 and ("abc", 5) gives 5.
        if (int.TryParse(val, out v))
        {
            return v;
        }
        return defVal;
    }
}
