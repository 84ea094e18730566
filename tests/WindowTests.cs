/*
 * Drives the game's windows as a player would, through TestGame.Do commands of the form "click
 * path" or "call Type.method argument", with simulated seconds passed by TestGame.Run. It then
 * reads active objects, texts and the saved user data. The helpers chain: FirstRoundToResults
 * calls Launch, plays a stage round through EndRound and claims the first challenge award, leaving
 * the results window up with 35 gems. A relaunch within a test checks that a value was saved, and
 * TestGame.NoErrors is asserted before each relaunch as well as at the end.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The windows, driven by taps and by the calls a round makes.</summary>
public class WindowTests
{
    /// <summary>
    /// Common path prefix of every window object under the main canvas.
    /// </summary>
    const string W = "MainCanvas/Window/";
    /// <summary>
    /// The gem counter's text, which climbs toward the total over frames, so tests run time before
    /// reading it.
    /// </summary>
    const string Gems = "MainCanvas/GemManage(Clone)/Gem/Text";

    /// <summary>A new install launched offline; installed days ago, interstitials load too.</summary>
    static void Launch(int installedDaysAgo = 0)
    {
        TestGame.NewInstall();
        // Install age goes in seconds: 4 days gives 4 * 24 * 3600 = 345600; at 0 Installed is not
        // called and the new install keeps its age.
        if (installedDaysAgo > 0) TestGame.Installed(installedDaysAgo * 24 * 3600);
        TestGame.Launch();
        TestGame.Run(1);
    }

    /// <summary>A round of the current mode ends with this score and these gems; the revive offer is declined.</summary>
    static void EndRound(int score, int gems)
    {
        // Score and gems are set through the property setters first, since the results read them;
        // the revive offer then opens at 0.4 and is declined.
        TestGame.Do("call GameManage.set_PlayScore " + score);
        TestGame.Do("call GameManage.set_PlayGem " + gems);
        TestGame.Do("call RiseAgainUI.show 0.4");
        TestGame.Do("click " + W + "RiseAgainUI(Clone)/Back");
        TestGame.Run(1);
    }

    /// <summary>A first stage round, its challenge award claimed: the results show with the gift waiting.</summary>
    static void FirstRoundToResults()
    {
        Launch();
        TestGame.Do("click " + W + "HallUI(Clone)/Stage");
        TestGame.Run(1);
        EndRound(120, 15);
        // The first challenge, Play 1 game, pays 20, so 15 + 20 = 35 gems; Run(2) lets the results
        // window come up.
        TestGame.Do("click " + W + "TaskAwardUI(Clone)/Get");
        TestGame.Run(2);
    }

    /// <summary>
    /// True when the object's Graphic accepts taps; the gift icon switches this rather than being
    /// hidden.
    /// </summary>
    static bool Taps(string path) { return GameObject.Find(path).GetComponent<Graphic>().raycastTarget; }

    [Fact]
    public void HallShowsBestScoresEntersEndlessAndEachSubWindowReturnsToIt()
    {
        TestGame.NewInstall();
        // Best scores are saved before launch so the hall reads them when it opens.
        User.Manage.StageMaxScore = 120;
        User.Manage.EndlessScore = 75;
        User.Manage.saveData();
        TestGame.Launch();
        TestGame.Run(1);
        Assert.Equal("120", TestGame.Text(W + "HallUI(Clone)/Stage/Score"));
        Assert.Equal("75", TestGame.Text(W + "HallUI(Clone)/Endless/Score"));

        // Each sub-window opens over the hall with the hall's Mask shown, and its Back closes
        // both.
        foreach (var (button, window, back) in new[] {
            ("Skin", "StoreUI(Clone)", "Back"), ("Seting", "SetingUI(Clone)", "Back"), ("Sign", "DailyBonusUI(Clone)", "Back") })
        {
            TestGame.Do("click " + W + "HallUI(Clone)/" + button);
            TestGame.Run(1);
            Assert.True(TestGame.Active(W + window), window);
            Assert.True(TestGame.Active(W + "HallUI(Clone)/Mask"));
            TestGame.Do("click " + W + window + "/" + back);
            TestGame.Run(1);
            Assert.False(TestGame.Active(W + window), window);
            Assert.False(TestGame.Active(W + "HallUI(Clone)/Mask"));
        }

        // A leftover score is reset to 0 when the endless round starts.
        TestGame.Do("call GameManage.set_PlayScore 9");
        TestGame.Do("click " + W + "HallUI(Clone)/Endless");
        TestGame.Run(1);
        Assert.Equal(ArenaType.EndlessMode, GameManage.Interface.CurrentArenaType);
        Assert.False(TestGame.Active(W + "HallUI(Clone)"));
        Assert.Equal(1, TestGame.Count("Round start: EndlessMode"));
        Assert.Equal(0, GameManage.Interface.PlayScore);
        TestGame.NoErrors();
    }

    [Fact]
    public void SettingsKeepSoundOffAndTheClampedValueAcrossRelaunches()
    {
        Launch();
        TestGame.Do("click " + W + "HallUI(Clone)/Seting");
        TestGame.Run(1);
        // The value starts at 5; seven Plus taps would make 12, but it stops at 10.
        Assert.Equal("5", TestGame.Text(W + "SetingUI(Clone)/Operate/Value"));
        // Tapping BgmOn switches the music off; after the relaunch BgmOff shows and SavePlayState
        // is 1.
        TestGame.Do("click " + W + "SetingUI(Clone)/BgmOn");
        for (int i = 0; i < 7; i++) TestGame.Do("click " + W + "SetingUI(Clone)/Operate/Plus");
        Assert.Equal("10", TestGame.Text(W + "SetingUI(Clone)/Operate/Value"));
        TestGame.Do("click " + W + "SetingUI(Clone)/Back");
        TestGame.Run(1);

        TestGame.NoErrors();
        TestGame.Launch();
        TestGame.Run(1);
        Assert.Equal(1, SoundManager.Manage.SavePlayState);
        Assert.Equal(10, User.Manage.Operate);
        TestGame.Do("click " + W + "HallUI(Clone)/Seting");
        TestGame.Run(1);
        Assert.True(TestGame.Active(W + "SetingUI(Clone)/BgmOff"));
        Assert.False(TestGame.Active(W + "SetingUI(Clone)/BgmOn"));
        Assert.Equal("10", TestGame.Text(W + "SetingUI(Clone)/Operate/Value"));
        // Twelve Minus taps from 10 stop at 1, the lower bound, which is what the next launch
        // loads.
        for (int i = 0; i < 12; i++) TestGame.Do("click " + W + "SetingUI(Clone)/Operate/Minus");
        TestGame.Do("click " + W + "SetingUI(Clone)/Back");
        TestGame.Run(1);

        TestGame.NoErrors();
        TestGame.Launch();
        Assert.Equal(1, User.Manage.Operate);
        TestGame.NoErrors();
    }

    [Fact]
    public void DailySignInIsClaimedOnceThenWaitsADay()
    {
        Launch();
        TestGame.Do("click " + W + "HallUI(Clone)/Sign");
        TestGame.Run(1);
        Assert.True(TestGame.Active(W + "DailyBonusUI(Clone)/Items/Day1/Receive"));
        Assert.False(TestGame.Active(W + "DailyBonusUI(Clone)/Items/Day2/Receive"));
        // Claiming day 1 pays 10 gems at once and moves the claimable day to 2, yet day 2 stays
        // locked; the window closes by itself within 3 s, when the counter shows 10.
        TestGame.Do("click " + W + "DailyBonusUI(Clone)/Items/Day1/Receive");
        Assert.Equal(10, User.Manage.Gem);
        Assert.Equal(2, User.Manage.DailyBonusId);
        Assert.True(TestGame.Active(W + "DailyBonusUI(Clone)/Items/Day1/Received"));
        Assert.False(TestGame.Active(W + "DailyBonusUI(Clone)/Items/Day2/Receive"));
        Assert.True(TestGame.Active(W + "DailyBonusUI(Clone)"));
        TestGame.Run(3);
        Assert.Equal("10", TestGame.Text(Gems));
        Assert.False(TestGame.Active(W + "DailyBonusUI(Clone)"));
        Assert.False(TestGame.Active(W + "HallUI(Clone)/Mask"));

        // Waiting, also after a relaunch: the countdown shows and no day can be claimed.
        TestGame.NoErrors();
        TestGame.Launch();
        TestGame.Run(2);
        TestGame.Do("click " + W + "HallUI(Clone)/Sign");
        TestGame.Run(1);
        // The next claim is a day after the first, so the countdown reads just under 24 hours.
        Assert.StartsWith("23:59:", TestGame.Text(W + "DailyBonusUI(Clone)/RemainingTime"));
        Assert.True(TestGame.Active(W + "DailyBonusUI(Clone)/Items/Day1/Received"));
        Assert.False(TestGame.Active(W + "DailyBonusUI(Clone)/Items/Day1/Receive"));
        Assert.False(TestGame.Active(W + "DailyBonusUI(Clone)/Items/Day2/Receive"));

        // Once the wait is over, the next day is claimable.
        User.Manage.DailyBonusTime = DateTime.Now.AddSeconds(-1).ToString();
        User.Manage.saveData();
        TestGame.Launch();
        TestGame.Do("click " + W + "HallUI(Clone)/Sign");
        TestGame.Run(1);
        Assert.True(TestGame.Active(W + "DailyBonusUI(Clone)/Items/Day2/Receive"));
        Assert.Equal("00:00:00", TestGame.Text(W + "DailyBonusUI(Clone)/RemainingTime"));
        TestGame.NoErrors();
    }

    [Fact]
    public void ResultsShowScoreRecordGemsAndOneChallengeAwardAtATime()
    {
        Launch();
        TestGame.Do("click " + W + "HallUI(Clone)/Endless");
        TestGame.Run(1);
        EndRound(120, 15);
        // The endless best goes to both the user data and PlayerPrefs, while the stage best stays
        // 0.
        Assert.Equal(120, User.Manage.EndlessScore);
        Assert.Equal(120, PlayerPrefs.GetInt("user.EndlessScore"));
        Assert.Equal(0, User.Manage.StageMaxScore);
        Assert.Equal(15, User.Manage.Gem);
        // The challenge award comes first, and the results stay hidden until it is claimed.
        Assert.False(TestGame.Active(W + "ClearingUI(Clone)"));
        Assert.Equal("Play 1 game", TestGame.Text(W + "TaskAwardUI(Clone)/Describe"));
        Assert.Equal("+20", TestGame.Text(W + "TaskAwardUI(Clone)/Award"));
        TestGame.Do("click " + W + "TaskAwardUI(Clone)/Get");
        TestGame.Run(2);
        // The 15 round gems plus the 20 award make 35.
        Assert.Equal(35, User.Manage.Gem);
        Assert.Equal("35", TestGame.Text(Gems));
        Assert.False(TestGame.Active(W + "TaskAwardUI(Clone)"));
        Assert.Equal("120", TestGame.Text(W + "ClearingUI(Clone)/Score"));
        Assert.Equal("+15", TestGame.Text(W + "ClearingUI(Clone)/Gems"));
        Assert.True(TestGame.Active(W + "ClearingUI(Clone)/NewRecord"));
        Assert.False(TestGame.Active(W + "ClearingUI(Clone)/Best"));
        // Challenge 2 (endless 50) is met already, but waits for the next results.
        Assert.Equal("challenge 2/7", TestGame.Text(W + "ClearingUI(Clone)/Task/Challenge"));
        Assert.Equal("0/50", TestGame.Text(W + "ClearingUI(Clone)/Task/Value"));

        // Restart: a new round of the same mode, under the record this time; challenge 2 is granted.
        TestGame.Do("click " + W + "ClearingUI(Clone)/Restart");
        TestGame.Run(1);
        Assert.False(TestGame.Active(W + "ClearingUI(Clone)"));
        Assert.Equal(2, TestGame.Count("Round start: EndlessMode"));
        // A score of 80 under the best of 120 keeps the record; challenge 2 pays 30 (35 + 0 + 30 =
        // 65), and the results show the best instead of New record.
        EndRound(80, 0);
        Assert.Equal(120, User.Manage.EndlessScore);
        Assert.Equal("Score 50 in endless mode", TestGame.Text(W + "TaskAwardUI(Clone)/Describe"));
        TestGame.Do("click " + W + "TaskAwardUI(Clone)/Get");
        TestGame.Run(2);
        Assert.Equal(65, User.Manage.Gem);
        Assert.False(TestGame.Active(W + "ClearingUI(Clone)/NewRecord"));
        Assert.Equal("120", TestGame.Text(W + "ClearingUI(Clone)/Best/Value"));
        Assert.Equal("+0", TestGame.Text(W + "ClearingUI(Clone)/Gems"));
        Assert.Equal("challenge 3/7", TestGame.Text(W + "ClearingUI(Clone)/Task/Challenge"));

        // The store, opened from the results, returns to them.
        TestGame.Do("click " + W + "ClearingUI(Clone)/Skin");
        TestGame.Run(1);
        Assert.True(TestGame.Active(W + "StoreUI(Clone)"));
        Assert.False(TestGame.Active(W + "ClearingUI(Clone)"));
        TestGame.Do("click " + W + "StoreUI(Clone)/Back");
        // Back from a store opened on the results returns to them at once, with no frame run and
        // no mask left.
        Assert.True(TestGame.Active(W + "ClearingUI(Clone)"));
        Assert.False(TestGame.Active(W + "ClearingUI(Clone)/Mask"));

        // Home: the hall with the new best; a stage round keeps its own record.
        TestGame.Do("click " + W + "ClearingUI(Clone)/Home");
        TestGame.Run(1);
        Assert.False(TestGame.Active(W + "ClearingUI(Clone)"));
        Assert.Equal("120", TestGame.Text(W + "HallUI(Clone)/Endless/Score"));
        TestGame.Do("click " + W + "HallUI(Clone)/Stage");
        TestGame.Run(1);
        // The stage keeps its own record, so 60 is new there although endless holds 120; challenge
        // 3 reads 1/2 after this round.
        EndRound(60, 0);
        Assert.Equal(60, User.Manage.StageMaxScore);
        Assert.Equal(120, User.Manage.EndlessScore);
        Assert.True(TestGame.Active(W + "ClearingUI(Clone)/NewRecord"));
        Assert.Equal("1/2", TestGame.Text(W + "ClearingUI(Clone)/Task/Value"));
        TestGame.NoErrors();
    }

    [Fact]
    public void TimedGiftWaitsThenIsClaimedThroughAWatchedAd()
    {
        FirstRoundToResults();
        // Right after the results, the gift timer is under a minute and the icon takes no taps; it
        // reads 00:00:2x at 30 s, and at 60 s the gift is ready for +10.
        Assert.StartsWith("00:00:5", TestGame.Text(W + "ClearingUI(Clone)/Gift/Time"));
        Assert.False(Taps(W + "ClearingUI(Clone)/Gift/Icon"));
        Assert.False(TestGame.Active(W + "ClearingUI(Clone)/Gift/Ready"));
        TestGame.Run(30);
        Assert.StartsWith("00:00:2", TestGame.Text(W + "ClearingUI(Clone)/Gift/Time"));
        Assert.False(Taps(W + "ClearingUI(Clone)/Gift/Icon"));
        TestGame.Run(30);
        Assert.True(TestGame.Active(W + "ClearingUI(Clone)/Gift/Ready"));
        Assert.True(Taps(W + "ClearingUI(Clone)/Gift/Icon"));
        Assert.Equal("+10", TestGame.Text(W + "ClearingUI(Clone)/Gift/Ready/Gems"));

        // The tap grants nothing yet: the 10 gems come when the rewarded ad ends (35 + 10 = 45),
        // and the next gift package, 2, is set.
        TestGame.Do("click " + W + "ClearingUI(Clone)/Gift/Icon");
        Assert.Equal(35, User.Manage.Gem);
        TestGame.Run(3);
        Assert.Equal(1, TestGame.Count("[FAN] show rewarded video"));
        Assert.Equal(45, User.Manage.Gem);
        Assert.Equal("45", TestGame.Text(Gems));
        Assert.Equal(2, User.Manage.PackageId);
        Assert.False(TestGame.Active(W + "ClearingUI(Clone)/Gift/Ready"));
        TestGame.NoErrors();
    }

    [Fact]
    public void TimedGiftGrantsNothingForAnEarlyClosedAdAndIsFreeWhileNoAdIsLoaded()
    {
        FirstRoundToResults();
        TestGame.Run(60);
        AdViewer.CloseEarly = true;
        TestGame.Do("click " + W + "ClearingUI(Clone)/Gift/Icon");
        // One frame after an early-closed ad there are no gems, the package is unchanged and the
        // icon is still tappable.
        TestGame.Run(1f / 60);
        Assert.Equal(35, User.Manage.Gem);
        Assert.Equal(1, User.Manage.PackageId);
        Assert.True(Taps(W + "ClearingUI(Clone)/Gift/Icon"));

        // The closed ad reloads on a later frame: a tap before that grants the gift without an ad.
        Assert.False(GameManage.Interface.IsRewardVideoAdLoaded);
        TestGame.Do("click " + W + "ClearingUI(Clone)/Gift/Icon");
        // With no rewarded ad loaded, the tap pays the gift at once; the show count stays 1, so no
        // second ad played.
        Assert.Equal(45, User.Manage.Gem);
        Assert.Equal(2, User.Manage.PackageId);
        Assert.False(TestGame.Active(W + "ClearingUI(Clone)/Gift/Ready"));
        TestGame.Run(3);
        Assert.Equal(1, TestGame.Count("[FAN] show rewarded video"));
        Assert.Equal("45", TestGame.Text(Gems));
        TestGame.NoErrors();
    }

    [Fact]
    public void ReviveOfferTimesOutIntoTheResultsAndAnInterstitial()
    {
        Launch(installedDaysAgo: 4);
        TestGame.Do("click " + W + "HallUI(Clone)/Stage");
        TestGame.Run(1);
        TestGame.Do("call GameManage.set_PlayScore 42");
        // Progress 0.456 shows as 45%, so the percent is cut, not rounded.
        TestGame.Do("call RiseAgainUI.show 0.456");
        Assert.Equal("42", TestGame.Text(W + "RiseAgainUI(Clone)/Score"));
        Assert.Equal("level1", TestGame.Text(W + "RiseAgainUI(Clone)/Progress/Level"));
        Assert.Equal("45%", TestGame.Text(W + "RiseAgainUI(Clone)/Progress/Completed"));
        // The offer still waits at 9.5 s and ends before 10.5 s: the round counts as played, the
        // award window opens and, the install being four days old, an interstitial shows.
        TestGame.Run(9.5f);
        Assert.True(TestGame.Active(W + "RiseAgainUI(Clone)"));
        Assert.Equal(0, User.Manage.GameNum);
        TestGame.Run(1);
        Assert.False(TestGame.Active(W + "RiseAgainUI(Clone)"));
        Assert.Equal(1, User.Manage.GameNum);
        Assert.True(TestGame.Active(W + "TaskAwardUI(Clone)"));
        Assert.Equal(1, TestGame.Count("[FAN] show interstitial"));
        TestGame.NoErrors();
    }

    [Fact]
    public void ReviveWithAWatchedAdContinuesTheRoundAndAnEarlyClosedAdEndsIt()
    {
        Launch();
        TestGame.Do("click " + W + "HallUI(Clone)/Endless");
        TestGame.Run(1);
        TestGame.Do("call RiseAgainUI.show 0.5");
        // In endless mode the offer shows no level progress.
        Assert.False(TestGame.Active(W + "RiseAgainUI(Clone)/Progress"));
        TestGame.Do("click " + W + "RiseAgainUI(Clone)/Continue");
        // A watched ad revives: after 12 s no award window exists and no round was counted, so the
        // round goes on.
        TestGame.Run(12);
        Assert.False(TestGame.Active(W + "RiseAgainUI(Clone)"));
        Assert.Null(Program.Live(typeof(TaskAwardUI)));
        Assert.Equal(0, User.Manage.GameNum);

        // An ad closed early ends the round instead: it is counted, and the award window opens.
        AdViewer.CloseEarly = true;
        TestGame.Do("call RiseAgainUI.show 0.5");
        TestGame.Do("click " + W + "RiseAgainUI(Clone)/Continue");
        TestGame.Run(1);
        Assert.False(TestGame.Active(W + "RiseAgainUI(Clone)"));
        Assert.Equal(1, User.Manage.GameNum);
        Assert.True(TestGame.Active(W + "TaskAwardUI(Clone)"));
        TestGame.NoErrors();
    }

    [Fact]
    public void OnlineGiftGrantsAtOnceAndOnceMoreForAWatchedAdShowGiftGrantsOnClose()
    {
        TestGame.NewInstall();
        TestGame.Launch();
        TestGame.Do("call OnlineGift.show 30");
        // The first showing pays its 30 at once, with no one-more button.
        Assert.Equal(30, User.Manage.Gem);
        Assert.Equal("x30", TestGame.Text(W + "OnlineGift(Clone)/Award"));
        Assert.False(TestGame.Active(W + "OnlineGift(Clone)/OneMore"));
        TestGame.Run(2);

        TestGame.Do("call OnlineGift.show 30");
        // One more closes the window, and the ad it plays pays the showing's 30 again: 30 + 30 +
        // 30 = 90.
        TestGame.Do("click " + W + "OnlineGift(Clone)/OneMore");
        Assert.False(TestGame.Active(W + "OnlineGift(Clone)"));
        TestGame.Run(2);
        Assert.Equal(90, User.Manage.Gem);

        AdViewer.CloseEarly = true;
        TestGame.Do("call OnlineGift.show 30");
        TestGame.Do("click " + W + "OnlineGift(Clone)/OneMore");
        TestGame.Run(2);
        // With the ad closed early only the showing's own 30 is paid: 90 + 30 = 120.
        Assert.Equal(120, User.Manage.Gem);

        // ShowGiftUI pays nothing on showing and its 25 on Close: 120 + 25 = 145.
        TestGame.Do("call ShowGiftUI.show 25");
        Assert.Equal(120, User.Manage.Gem);
        TestGame.Do("click " + W + "ShowGiftUI(Clone)/Close");
        Assert.Equal(145, User.Manage.Gem);
        TestGame.Run(2);
        Assert.False(TestGame.Active(W + "ShowGiftUI(Clone)"));
        Assert.Equal("145", TestGame.Text(Gems));
        TestGame.NoErrors();
    }

    [Fact]
    public void LevelPassCallsBackWithItsLevelWhenTheClipEnds()
    {
        Launch();
        var levels = new List<int>();
        WindowManage.Manage.createWindow<PromotedUI>(WindowID.PromotedUI, ui => ui.showPromoted(3, levels.Add));
        Assert.Equal("Level 3  Pass", TestGame.Text(W + "PromotedUI(Clone)/Text"));
        // The callback has not come at 0.3 s; by 0.8 s the clip has ended, the callback has come
        // once with level 3, and the window is closed.
        TestGame.Run(0.3f);
        Assert.Empty(levels);
        TestGame.Run(0.5f);
        Assert.Equal(new[] { 3 }, levels);
        Assert.False(TestGame.Active(W + "PromotedUI(Clone)"));
        TestGame.NoErrors();
    }

    [Fact]
    public void RatingPromptOkOpensTheStoreRefusalIsCounted()
    {
        Launch();
        int answered = 0;
        WindowManage.Manage.createWindow<PraiseUI>(WindowID.PraiseUI, ui => ui.showPraise(() => answered++));
        // No counts a refusal and leaves isYes false; Ok also calls back, so the callback ran for
        // both answers, and Ok opens the store page.
        TestGame.Do("click " + W + "PraiseUI(Clone)/No");
        Assert.Equal(1, User.Manage.RefusedToNumber);
        Assert.False(AdMgr.Instance.isYes);
        Assert.False(TestGame.Active(W + "PraiseUI(Clone)"));
        WindowManage.Manage.createWindow<PraiseUI>(WindowID.PraiseUI, ui => ui.showPraise(() => answered++));
        TestGame.Do("click " + W + "PraiseUI(Clone)/Ok");
        Assert.Equal(2, answered);
        Assert.True(AdMgr.Instance.isYes);
        Assert.Equal(1, TestGame.Count("[OpenURL] https://play.google.com/store/apps/details?id=com.helixrush"));

        TestGame.NoErrors();
        // Both answers survive a relaunch.
        TestGame.Launch();
        Assert.True(AdMgr.Instance.isYes);
        Assert.Equal(1, User.Manage.RefusedToNumber);
        TestGame.NoErrors();
    }

    [Fact]
    public void GemChangeIsKeptAtOnceAndTheCounterCountsToTheTotal()
    {
        Launch();
        // The total is saved at once while the counter climbs over frames: across 120 frames of
        // 1/60 s it shows some value between 0 and 50, ends on 50, and the effect is then hidden.
        GemManage.Instance.onGemChange(50, new Vector2(0, -200));
        Assert.Equal(50, User.Manage.Gem);
        Assert.True(TestGame.Active("MainCanvas/GemManage(Clone)/Effect"));
        var shown = new List<int>();
        for (int i = 0; i < 120; i++)
        {
            TestGame.Run(1f / 60);
            shown.Add(int.Parse(TestGame.Text(Gems)));
        }
        Assert.Contains(shown, n => n > 0 && n < 50);
        Assert.Equal(50, shown[^1]);
        Assert.False(TestGame.Active("MainCanvas/GemManage(Clone)/Effect"));

        int ended = 0;
        // The end event fires once, when the count down from 50 reaches 30, after passing 31 to 49
        // at 0.5 s; a later change does not call it again.
        GemManage.Instance.addPlayEndEvent(() => ended++);
        GemManage.Instance.onGemChange(-20, Vector2.zero);
        Assert.Equal(30, User.Manage.Gem);
        TestGame.Run(0.5f);
        Assert.InRange(int.Parse(TestGame.Text(Gems)), 31, 49);
        TestGame.Run(1);
        Assert.Equal("30", TestGame.Text(Gems));
        Assert.Equal(1, ended);
        GemManage.Instance.onGemChange(-5, Vector2.zero);
        TestGame.Run(2);
        Assert.Equal(1, ended);

        TestGame.NoErrors();
        TestGame.Launch();
        // The relaunch loads 50 - 20 - 5 = 25.
        Assert.Equal(25, User.Manage.Gem);
        TestGame.NoErrors();
    }

    [Fact]
    public void StoreBuysWithEnoughGemsRefusesWithoutAndUsesAnOwnedSkin()
    {
        TestGame.NewInstall();
        // Gems given before launch, so the store opens showing 60.
        User.Manage.changeGem(60);
        TestGame.Launch();
        TestGame.Run(1);
        TestGame.Do("click " + W + "HallUI(Clone)/Skin");
        TestGame.Run(1);
        string items = W + "StoreUI(Clone)/Items/";
        Assert.Equal("60", TestGame.Text(W + "StoreUI(Clone)/Gem/Text"));
        Assert.False(TestGame.Active(items + "Skin1/Lock"));
        Assert.True(TestGame.Active(items + "Skin1/InUse"));
        Assert.True(TestGame.Active(items + "Skin3/Lock"));

        // Skin3 costs 50, leaving 10, joins the owned ids as 3003 and is unlocked, but the skin in
        // use stays 3001.
        TestGame.Do("click " + items + "Skin3");
        Assert.Equal(10, User.Manage.Gem);
        Assert.Equal(new[] { 3001, 3003 }, User.Manage.UserSkinArray);
        Assert.False(TestGame.Active(items + "Skin3/Lock"));
        Assert.Equal("10", TestGame.Text(W + "StoreUI(Clone)/Gem/Text"));
        Assert.Equal(3001, User.Manage.UseSkin);

        // With 10 gems Skin4 is refused: no gems are spent and it stays locked.
        TestGame.Do("click " + items + "Skin4");
        Assert.Equal(10, User.Manage.Gem);
        Assert.True(TestGame.Active(items + "Skin4/Lock"));

        // Tapping an owned skin puts it in use at no charge, moving InUse from Skin1 to Skin3.
        TestGame.Do("click " + items + "Skin3");
        Assert.Equal(10, User.Manage.Gem);
        Assert.Equal(3003, User.Manage.UseSkin);
        Assert.True(TestGame.Active(items + "Skin3/InUse"));
        Assert.False(TestGame.Active(items + "Skin1/InUse"));

        TestGame.Do("click " + W + "StoreUI(Clone)/Back");
        TestGame.Run(1);
        Assert.False(TestGame.Active(W + "StoreUI(Clone)"));
        Assert.False(TestGame.Active(W + "HallUI(Clone)/Mask"));
        TestGame.NoErrors();
        // The skin in use is kept across a relaunch.
        TestGame.Launch();
        Assert.Equal(3003, User.Manage.UseSkin);
        TestGame.NoErrors();
    }

    [Fact]
    public void InHouseNativeAdFillsThePanelAndOpensTheStoreOnce()
    {
        Launch();
        // ShowAd runs twice, yet one tap on the call to action opens the store exactly once.
        TestGame.Do("call LocalNativeAd.ShowAd");
        TestGame.Do("call LocalNativeAd.ShowAd");
        Assert.Equal("Tank.io", TestGame.Text("MainCanvas/LocalNativeAd/Title"));
        Assert.Equal("Funny game with special item", TestGame.Text("MainCanvas/LocalNativeAd/SocialContext"));
        Assert.Equal("Play Now", TestGame.Text("MainCanvas/LocalNativeAd/CallToAction/Text"));
        TestGame.Do("click MainCanvas/LocalNativeAd/CallToAction");
        Assert.Equal(1, TestGame.Count("[OpenURL] https://play.google.com/store/apps/details?id=io.tankr"));
        TestGame.NoErrors();
    }
}
