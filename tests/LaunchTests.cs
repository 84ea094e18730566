using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>Job 1: launch and ad config.</summary>
public class LaunchTests
{
    [Fact]
    public void ServedConfigReachesTheControllersWhichStartLoading()
    {
        TestGame.NewInstall();
        TestGame.Serve("DE");
        TestGame.Launch(online: true);
        TestGame.Run(6);

        Assert.NotEqual(string.Empty, PlayerPrefs.GetString("HW_InstallTime"));
        Assert.NotEqual(string.Empty, PlayerPrefs.GetString("EnterGame"));
        Assert.Equal("DE", PlayerPrefs.GetString("Hw_UserCountryCode"));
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
        Assert.Same(ServerConfig.InterArr, InterAd_Ctrl.Instance.adArr);
        Assert.Same(ServerConfig.BannerArr, Banner_Ctrl.Instance.adArr);
        Assert.True(Fb_Reward1.Instance.isLoaded);
        Assert.True(facebook_1.Instance.isLoaded);
        Assert.True(Fb_Banner1.Instance.isLoaded);
        TestGame.NoErrors();
    }
}
