/*
 * Checks what a launch does with the ad config. The served values land in ServerConfig and are
 * handed to the ad controllers, which then load. A cached country code is used in the request in
 * place of the lookup. Bad JSON and an offline start both end in the built-in defaults, and a
 * fetch started offline is retried once the network is reachable. AssertDefaults holds the default
 * lists and numbers that the fallback tests share.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>Launch and ad config.</summary>
public class LaunchTests
{
    [Fact]
    public void ServedConfigReachesTheControllersWhichStartLoading()
    {
        TestGame.NewInstall();
        TestGame.Serve("DE");
        TestGame.Launch(online: true);
        TestGame.Run(6);

        // Launch writes the install time, the entry time and the looked-up country to PlayerPrefs.
        Assert.NotEqual(string.Empty, PlayerPrefs.GetString("HW_InstallTime"));
        Assert.NotEqual(string.Empty, PlayerPrefs.GetString("EnterGame"));
        Assert.Equal("DE", PlayerPrefs.GetString("Hw_UserCountryCode"));
        // Lists keep the served order as (network, unit id) pairs, and the counts are those of the
        // served config.
        Assert.Equal(new KeyValuePair<string, string>("facebook_1", "cfg-int-fb1"), ServerConfig.InterArr[0]);
        Assert.Equal(7, ServerConfig.InterArr.Count);
        Assert.Equal(9, ServerConfig.RewardvideoArr.Count);
        Assert.Equal(new[] { "facebook_1", "mobvista" }, ServerConfig.NativeArr.ConvertAll(p => p.Key));
        Assert.Equal(2, ServerConfig.BannerArr.Count);
        Assert.Equal(20, ServerConfig.NewUserNoAdTime);
        Assert.Equal(45, ServerConfig.InterAdsInteral);
        Assert.Equal(2, ServerConfig.Interadscount);
        Assert.Equal(2.5f, ServerConfig.AdBreak_Time);
        Assert.Equal(1, ServerConfig.GetBanner);
        Assert.Equal(15, ServerConfig.BannerStartShow);
        // The controllers hold the very list ServerConfig parsed, not a copy, so they read the
        // same entries.
        Assert.Same(ServerConfig.InterArr, InterAd_Ctrl.Instance.adArr);
        Assert.Same(ServerConfig.BannerArr, Banner_Ctrl.Instance.adArr);
        // After 6 s the first rewarded, interstitial and banner units have each loaded.
        Assert.True(Fb_Reward1.Instance.isLoaded);
        Assert.True(facebook_1.Instance.isLoaded);
        Assert.True(Fb_Banner1.Instance.isLoaded);
        TestGame.NoErrors();
    }

    [Fact]
    public void CachedCountrySkipsTheLookup()
    {
        TestGame.NewInstall();
        PlayerPrefs.SetString("Hw_UserCountryCode", "FR");
        TestGame.Serve("DE");
        TestGame.Launch(online: true);
        TestGame.Run(2);

        // The cached code is kept and sent in the single config request, though Serve would answer
        // DE.
        Assert.Equal("FR", PlayerPrefs.GetString("Hw_UserCountryCode"));
        Assert.Equal(1, TestGame.Count("/advertise/advlist?appid=63&country=FR"));
        Assert.Equal(7, ServerConfig.InterArr.Count);
        TestGame.NoErrors();
    }

    [Fact]
    public void BadConfigAndOfflineEndInTheBuiltInDefaults()
    {
        TestGame.NewInstall();
        // A served body that is not JSON and an offline start must both leave the same defaults.
        TestGame.Serve("US", TestGame.ConfigDir("{ not json"));
        TestGame.Launch(online: true);
        TestGame.Run(2);
        AssertDefaults();

        TestGame.NewInstall();
        TestGame.Launch(online: false);
        TestGame.Run(2);
        AssertDefaults();
    }

    [Fact]
    public void ConfigFetchAskedForOfflineRetriesOnceOnline()
    {
        TestGame.NewInstall();
        PlayerPrefs.SetString("Hw_UserCountryCode", "FR");
        TestGame.Serve();
        TestGame.Launch(online: false);
        // The fetch is started by hand while offline, with the cached country in its URL; after
        // reachability turns to the local network, 30 s leaves time for the retry, and the served
        // list of 7 arrives.
        TestGame.Do("call ServerConfig.GetServerNetWork " + Config_Android.SERVER_URL + "&country=FR");
        TestGame.Run(2);
        Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        TestGame.Run(30);
        Assert.Equal(7, ServerConfig.InterArr.Count);
        TestGame.NoErrors();
    }

    static void AssertDefaults()
    {
        Assert.Equal(new[] { Pair("facebook_1", Config_Android.AD_DEFAULT_INTER_FB_ID), Pair("admob_1", Config_Android.AD_DEFAULT_INTER_ADMOB_ID) },
            InterAd_Ctrl.Instance.adArr);
        Assert.Equal(new[] { Pair("facebook_1", Config_Android.AD_DEFAULT_BANNER_FB_ID), Pair("admob_1", Config_Android.AD_DEFAULT_BANNER_ADMOB_ID) },
            Banner_Ctrl.Instance.adArr);
        // The default rewarded unit is requested exactly once.
        Assert.Equal(1, TestGame.Count("[FAN] load rewarded video " + Config_Android.AD_DEFAULT_REWARDVIDEO_FB_ID));
        // Six settings compared at once as a tuple, in this order: NewUserNoAdTime 0, a 30 s
        // interstitial interval, Interadscount 3, NewUserNoAdDay 3, GetBanner 0 so no banner
        // loads, and BannerStartShow 90.
        Assert.Equal((0, 30, 3, 3, 0, 90), (ServerConfig.NewUserNoAdTime, ServerConfig.InterAdsInteral, ServerConfig.Interadscount,
            ServerConfig.NewUserNoAdDay, ServerConfig.GetBanner, ServerConfig.BannerStartShow));
        TestGame.NoErrors();
    }

    /// <summary>
    /// Builds the (network, unit id) pair that the controller lists hold.
    /// </summary>
    static KeyValuePair<string, string> Pair(string key, string value) { return new KeyValuePair<string, string>(key, value); }
}
