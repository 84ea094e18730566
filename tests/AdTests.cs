/*
 * Tests of the ad layer start a fresh install on a served config, often with text edits, and pass
 * simulated seconds with TestGame.Run. They then check logged lines by count, PlayerPrefs and the
 * ad objects' loaded flags. LaunchServed applies each edit, serves the config and sets the install
 * age before launching. EndRound plays a stage round to the revive offer and declines it, which is
 * the path that ends a round and may show an interstitial. AdViewer.CloseEarly and
 * Purchaser.AnswerPaid switch how the next ad or purchase answers, and each test ends with
 * TestGame.NoErrors.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>Interstitials, rewarded video, banner, remove ads, analytics and SDK start-up.</summary>
public class AdTests
{
    /// <summary>
    /// Path of the revive window's decline button, already written as a click command for
    /// TestGame.Do.
    /// </summary>
    const string Back = "click MainCanvas/Window/RiseAgainUI(Clone)/Back";
    /// <summary>
    /// Path of the remove-ads button on the results window; it is both clicked and checked for
    /// being active, so it carries no click prefix.
    /// </summary>
    const string NoAds = "MainCanvas/Window/ClearingUI(Clone)/NoAds";
    /// <summary>
    /// Seconds in a day, 86400; every install age here is in seconds, so LaunchServed(5) means
    /// installed five seconds before launch.
    /// </summary>
    const long Day = 24 * 3600;

    /// <summary>
    /// A new install, installed that long ago, launched online on the served config, each given
    /// (text, replacement) pair applied to it.
    /// </summary>
    static void LaunchServed(long installedAgo, params string[] edits)
    {
        TestGame.NewInstall();
        string config = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "configs", "63.json"));
        // Edits come in pairs, text then replacement, so i steps by two; an odd count would read
        // past the end at edits[i + 1].
        for (int i = 0; i < edits.Length; i += 2)
        {
            // Fails the test when the text is absent, so an edit that no longer matches the config
            // cannot pass unnoticed.
            Assert.Contains(edits[i], config);
            config = config.Replace(edits[i], edits[i + 1]);
        }
        // With no edits Serve gets null rather than a directory built from the unchanged file.
        TestGame.Serve("US", edits.Length == 0 ? null : TestGame.ConfigDir(config));
        // The install age is set after NewInstall and before Launch, so the launch already sees
        // it.
        TestGame.Installed(installedAgo);
        TestGame.Launch(online: true);
    }

    /// <summary>How many ads with this unit id played to their end.</summary>
    static int Watched(string id) { return TestGame.Count(id + " watched to the end"); }

    static void EnterGameSecondsAgo(long seconds)
    {
        // Stores the game-entry time as a seconds count on AdMgr's own clock, set back by the
        // given amount: with 60 the game looks entered a minute ago, which the banner tests need
        // before any banner shows.
        PlayerPrefs.SetString("EnterGame", (AdMgr.GetSecondsByCurrentTime() - seconds).ToString());
    }

    /// <summary>A round declined at the revive offer, as the round would end it.</summary>
    static void EndRound()
    {
        // The Run(1) after the tap and after the decline let the round start and let the round-end
        // path, with any interstitial, finish before the caller asserts.
        TestGame.Do("click MainCanvas/Window/HallUI(Clone)/Stage");
        TestGame.Run(1);
        TestGame.Do("call RiseAgainUI.show 0.5");
        TestGame.Do(Back);
        TestGame.Run(1);
    }

    [Fact]
    public void DeclinedReviveShowsTheLoadedInterstitialThenEverySecondRound()
    {
        // A day-old install, so interstitials are not held back as they are for a new user.
        LaunchServed(Day);
        TestGame.Run(6);
        EndRound();

        Assert.Equal(1, Watched("cfg-int-fb1"));
        // Two loads of the unit: the one at launch and the reload after it was watched.
        Assert.Equal(2, TestGame.Count("[FAN] load interstitial cfg-int-fb1"));
        // Within the 45 s interval: round 1 of 2 shows nothing, round 2 shows.
        AdMgr.Instance.ShowInterAd();
        TestGame.Run(1);
        Assert.Equal(1, Watched("cfg-int-fb1"));
        AdMgr.Instance.ShowInterAd();
        TestGame.Run(1);
        Assert.Equal(2, Watched("cfg-int-fb1"));
        TestGame.NoErrors();
    }

    [Fact]
    public void InterstitialHeldBackForNewUsersAndByTheNoAdsFlag()
    {
        LaunchServed(5);
        TestGame.Run(6);
        // Installed five seconds ago: the interstitial has loaded, yet the call shows nothing.
        Assert.True(facebook_1.Instance.isLoaded);

        AdMgr.Instance.ShowInterAd();
        TestGame.Run(1);
        Assert.Equal(0, Watched("cfg-int-fb1"));
        // Backdating the install lifts the new-user hold, but a stored NoAsd of 1 still blocks the
        // ad; clearing it lets the third call show.
        TestGame.Installed(Day);
        PlayerPrefs.SetInt("NoAsd", 1);
        AdMgr.Instance.ShowInterAd();
        TestGame.Run(1);
        Assert.Equal(0, Watched("cfg-int-fb1"));
        PlayerPrefs.SetInt("NoAsd", 0);
        AdMgr.Instance.ShowInterAd();
        TestGame.Run(1);
        Assert.Equal(1, Watched("cfg-int-fb1"));
        TestGame.NoErrors();
    }

    [Fact]
    public void ZeroRoundCountFallsToTheIntervalAndANetworkThatCannotLoadIsPassedOver()
    {
        // "un" has no interstitial: the load loop passes it after 5 s and loads the next.
        LaunchServed(Day, "\"interadscount\": 2", "\"interadscount\": 0",
            "\"int\": [", "\"int\": [{\"name\": \"un\", \"val\": \"cfg-int-un\"},");
        TestGame.Run(12);
        Assert.Equal(0, TestGame.Count("[AdMob] load interstitial"));

        AdMgr.Instance.ShowInterAd();
        // Seven seconds give the show and the reload time; the unit is loaded again, yet the next
        // call inside the interval shows nothing, since with a round count of 0 only the interval
        // decides.
        TestGame.Run(7);
        Assert.Equal(1, Watched("cfg-int-fb1"));
        Assert.True(facebook_1.Instance.isLoaded);
        AdMgr.Instance.ShowInterAd();
        TestGame.Run(1);
        Assert.Equal(1, Watched("cfg-int-fb1"));
        TestGame.NoErrors();
    }

    [Fact]
    public void RewardedVideoAnswersEachCallerOnceAndReloads()
    {
        LaunchServed(Day);
        TestGame.Run(6);
        var heard = new List<bool>();
        int changes = 0;
        // Counts ad-change callbacks; one watched video makes exactly one.
        AdMgr.Instance.RegisterAdChangeCall(() => changes++);

        AdMgr.Instance.ShowRewardVideoAd(heard.Add);
        TestGame.Run(1);
        Assert.Equal(new[] { true }, heard);
        Assert.Equal(1, changes);
        Assert.Equal(1, Watched("cfg-rew-fb1"));
        Assert.Equal(2, TestGame.Count("[FAN] load rewarded video cfg-rew-fb1"));
        // The video restarted the interstitial interval: round 1 of 2 shows nothing.
        AdMgr.Instance.ShowInterAd();
        TestGame.Run(1);
        Assert.Equal(0, Watched("cfg-int-fb1"));

        // With CloseEarly set, the next video closes before its end and its caller hears false;
        // the flag is cleared before the third video so that one plays through.
        AdViewer.CloseEarly = true;
        AdMgr.Instance.ShowRewardVideoAd(heard.Add);
        TestGame.Run(1);
        AdViewer.CloseEarly = false;
        AdMgr.Instance.ShowRewardVideoAd(heard.Add);
        TestGame.Run(1);
        // Three calls give exactly three answers in order, so no caller is answered twice or left
        // without an answer.
        Assert.Equal(new[] { true, false, true }, heard);
        Assert.Equal(1, TestGame.Count("cfg-rew-fb1 closed early"));
        TestGame.NoErrors();
    }

    [Fact]
    public void BannerShownFiveSecondsAfterStartThenHidden()
    {
        LaunchServed(2 * Day);
        EnterGameSecondsAgo(60);
        // By 4 s the banner has loaded but not shown; by 8 s it has shown once.
        TestGame.Run(4);
        Assert.True(Fb_Banner1.Instance.isLoaded);
        Assert.Equal(0, TestGame.Count("show banner"));
        TestGame.Run(4);
        Assert.Equal(1, TestGame.Count("[FAN] show banner cfg-ban-fb1"));

        // Hiding disposes the banner at once, with no frames run.
        AdMgr.Instance.HideBannerAd();
        Assert.Equal(1, TestGame.Count("[FAN] dispose banner cfg-ban-fb1"));
        TestGame.NoErrors();
    }

    [Fact]
    public void BannerWaitsForTheDelayAndIsKeptFromNewInstallsAndWhenSwitchedOff()
    {
        LaunchServed(2 * Day);
        // Without a backdated entry time 7 s pass with no banner; after backdating, one shows
        // within 10 s.
        TestGame.Run(7);
        Assert.Equal(0, TestGame.Count("show banner"));
        EnterGameSecondsAgo(60);
        TestGame.Run(10);
        Assert.Equal(1, TestGame.Count("[FAN] show banner cfg-ban-fb1"));

        // An install only an hour old loads the banner but never shows it.
        LaunchServed(3600);
        EnterGameSecondsAgo(60);
        TestGame.Run(7);
        Assert.True(Fb_Banner1.Instance.isLoaded);
        Assert.Equal(0, TestGame.Count("show banner"));

        TestGame.NewInstall();
        TestGame.Installed(2 * Day);
        // Offline, the built-in defaults apply, and with their banner switch at 0 no banner is
        // even loaded.
        TestGame.Launch(online: false);
        EnterGameSecondsAgo(60);
        TestGame.Run(7);
        Assert.Equal(0, TestGame.Count("load banner"));
        Assert.Equal(0, TestGame.Count("show banner"));
        TestGame.NoErrors();
    }

    [Fact]
    public void RemoveAdsButtonStopsInterstitialsAndBannersOncePaid()
    {
        // A round count of 1 makes every allowed call show an interstitial, so each show below is
        // predictable.
        LaunchServed(2 * Day, "\"interadscount\": 2", "\"interadscount\": 1");
        EnterGameSecondsAgo(100);
        TestGame.Run(6);
        Assert.Equal(1, TestGame.Count("[FAN] show banner"));
        EndRound();
        // The challenge award is claimed so that the results window, which holds the remove-ads
        // button, comes up.
        TestGame.Do("click MainCanvas/Window/TaskAwardUI(Clone)/Get");
        TestGame.Run(2);

        // The purchase has not answered paid: the flag stays 0, the button stays, and the next
        // interstitial still plays, the second after the one at round end.
        TestGame.Do("click " + NoAds);
        Assert.Equal(0, PlayerPrefs.GetInt("NoAsd"));
        Assert.True(TestGame.Active(NoAds));
        AdMgr.Instance.ShowInterAd();
        TestGame.Run(1);
        Assert.Equal(2, Watched("cfg-int-fb1"));

        // Once the purchase answers paid, one click sets the no-ads state in memory and in
        // PlayerPrefs, hides the button and disposes the banner, and interstitials stop.
        Purchaser.AnswerPaid = true;
        TestGame.Do("click " + NoAds);
        Assert.True(GameManage.Interface.isNoAds);
        Assert.Equal(1, PlayerPrefs.GetInt("NoAsd"));
        Assert.False(TestGame.Active(NoAds));
        Assert.Equal(1, TestGame.Count("[FAN] dispose banner"));
        AdMgr.Instance.ShowInterAd();
        TestGame.Run(1);
        Assert.Equal(2, Watched("cfg-int-fb1"));
        TestGame.NoErrors();

        // After a relaunch with the flag saved, rewarded video still loads, but no interstitial or
        // banner load is logged.
        TestGame.Launch(online: true);
        TestGame.Run(7);
        Assert.True(Fb_Reward1.Instance.isLoaded);
        Assert.Equal(0, TestGame.Count("load interstitial"));
        Assert.Equal(0, TestGame.Count("load banner"));
        TestGame.NoErrors();
    }

    [Fact]
    public void HallSkinButtonEventReachesAnalytics()
    {
        TestGame.NewInstall();
        TestGame.Launch();
        TestGame.Run(1);
        TestGame.Do("click MainCanvas/Window/HallUI(Clone)/Skin");
        // One tap on the hall's Skin button must log the analytics line HomeScreen | Click | Shop
        // exactly once.
        Assert.Equal(1, TestGame.Count("[Analytics] HomeScreen | Click | Shop"));
        TestGame.NoErrors();
    }

    [Fact]
    public void SdksStartAndFrameRateIsSixty()
    {
        TestGame.NewInstall();
        TestGame.Launch();
        // Launch alone sets 60 frames a second and logs each SDK start-up line exactly once, so a
        // repeated init fails the test.
        Assert.Equal(60, Application.targetFrameRate);
        foreach (string line in new[] { "[Facebook] init", "[Facebook] activate app", "[Tenjin] connect YOUR_TENJIN_API_KEY",
            "[Bugly] init app id YOUR_BUGLY_APP_ID", "[Bugly] exception handler enabled" })
            Assert.Equal(1, TestGame.Count(line));
        TestGame.NoErrors();
    }
}
