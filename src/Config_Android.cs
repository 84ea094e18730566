/// <summary>
/// Holds static Android defaults: one ad unit ID per ad network and format (interstitial, rewarded
/// video, banner, native) plus the ad-config server URL. ServerConfig builds its fallback lists and
/// request URLs from these fields.
/// </summary>
public class Config_Android
{
    public static string AD_DEFAULT_INTER_FB_ID = "YOUR_ANDROID_FB_INTER_PLACEMENT_ID";
    public static string AD_DEFAULT_INTER_ADMOB_ID = "YOUR_ANDROID_ADMOB_INTER_UNIT_ID";
    public static string AD_DEFAULT_REWARDVIDEO_FB_ID = "YOUR_ANDROID_FB_REWARDVIDEO_PLACEMENT_ID";
    public static string AD_DEFAULT_REWARDVIDEO_ADMOB_ID = "YOUR_ANDROID_ADMOB_REWARDVIDEO_UNIT_ID";
    public static string AD_DEFAULT_BANNER_FB_ID = "YOUR_FB_BANNER_PLACEMENT_ID";
    public static string AD_DEFAULT_BANNER_ADMOB_ID = "YOUR_ADMOB_BANNER_UNIT_ID";
    public static string AD_DEFAULT_NATIVE_FB_ID = string.Empty;
    public static string SERVER_URL = "http://cnf.adconfig.example/advertise/advlist?appid=63";
}
