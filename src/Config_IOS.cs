/// <summary>
/// Holds the same set of static fields as the Android class, for iOS: per-network interstitial,
/// rewarded video, banner and native IDs, plus a config server URL that differs in its appid query
/// value.
/// </summary>
public class Config_IOS
{
    public static string AD_DEFAULT_INTER_FB_ID = "YOUR_IOS_FB_INTER_PLACEMENT_ID";
    public static string AD_DEFAULT_INTER_ADMOB_ID = "YOUR_IOS_ADMOB_INTER_UNIT_ID";
    public static string AD_DEFAULT_REWARDVIDEO_FB_ID = "YOUR_IOS_FB_REWARDVIDEO_PLACEMENT_ID";
    public static string AD_DEFAULT_REWARDVIDEO_ADMOB_ID = "YOUR_IOS_ADMOB_REWARDVIDEO_UNIT_ID";
    public static string AD_DEFAULT_BANNER_FB_ID = "YOUR_FB_BANNER_PLACEMENT_ID";
    public static string AD_DEFAULT_BANNER_ADMOB_ID = "YOUR_ADMOB_BANNER_UNIT_ID";
    public static string AD_DEFAULT_NATIVE_FB_ID = string.Empty;
    public static string SERVER_URL = "http://cnf.adconfig.example/advertise/advlist?appid=68";
}
