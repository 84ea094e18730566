/*
 * Checks how User keeps player data in PlayerPrefs across restarts. TestGame.NewInstall starts
 * from empty storage and TestGame.Launch builds a new User from what was saved. Each test checks
 * the defaults, changes and saves fields, relaunches and compares, and ends with
 * TestGame.NoErrors. SetDailyState saves a chosen login time with non-default daily fields, so the
 * next Launch shows whether the new-day reset ran.
 */
using System;
using UnityEngine;
using Xunit;

/// <summary>Player data kept in PlayerPrefs, the daily reset and the skins.</summary>
public class PlayerDataTests
{
    [Fact]
    public void WhatUserSavedReadsBackAfterARelaunch()
    {
        TestGame.NewInstall();
        TestGame.Launch();
        User user = User.Manage;
        Assert.Equal(1, user.DailyBonusId);
        Assert.Equal(1, user.TaskId);
        Assert.Equal(1, user.ArenaLevel);
        Assert.Equal(3001, user.UseSkin);
        Assert.Equal(5, user.Operate);
        user.changeGem(77);
        user.ArenaLevel = 4;
        user.Name = "Ann";
        user.GameNum = 3;
        user.TaskId = 2;
        user.DailyBonusId = 3;
        user.saveData();

        TestGame.Launch();
        // A distinct instance proves the values below come back from storage, not from the object
        // changed above.
        Assert.NotSame(user, User.Manage);
        Assert.Equal(77, User.Manage.Gem);
        Assert.Equal(4, User.Manage.ArenaLevel);
        Assert.Equal("Ann", User.Manage.Name);
        Assert.Equal(3, User.Manage.GameNum);
        Assert.Equal(2, User.Manage.TaskId);
        Assert.Equal(3, User.Manage.DailyBonusId);

        // A name set to null is not written; the save goes on with the other fields.
        User.Manage.GameNum = 4;
        User.Manage.Name = null;
        TestGame.Launch();
        Assert.Equal(4, User.Manage.GameNum);
        TestGame.NoErrors();
    }

    [Fact]
    public void LoginOnAnotherDayResetsTheDailyStateAndAFirstRunSeedsTheInterval()
    {
        TestGame.NewInstall();
        TestGame.Launch();
        Assert.Equal(5, User.Manage.GameIntervalNum);
        Assert.Equal(5, PlayerPrefs.GetInt("user._gameIntervalNum"));
        Assert.NotEqual(string.Empty, PlayerPrefs.GetString("user.loginTime"));

        // Earlier the same day: nothing is reset.
        SetDailyState(DateTime.Now.Date);
        TestGame.Launch();
        Assert.Equal(4, User.Manage.PackageId);
        Assert.False(User.Manage.firstDieForEveryDay);

        // The day before: the gift sequence and the daily flags start over, the stamp moves on.
        SetDailyState(DateTime.Now.AddDays(-1));
        TestGame.Launch();
        Assert.Equal(1, User.Manage.PackageId);
        Assert.True(User.Manage.firstDieForEveryDay);
        Assert.True(User.Manage.refreshRecordForEveryDay);
        Assert.True(User.Manage.ToDayIsShowPraise);
        // A new day leaves the interval alone: the 3 that SetDailyState saved survives, so the
        // seed of 5 comes only from a first run.
        Assert.Equal(3, User.Manage.GameIntervalNum);
        Assert.Equal(DateTime.Now.Date, Convert.ToDateTime(PlayerPrefs.GetString("user.loginTime")).Date);

        // Late the evening before, under a day ago: reset at the first login of the day only.
        SetDailyState(DateTime.Now.Date.AddMinutes(-1));
        TestGame.Launch();
        Assert.Equal(1, User.Manage.PackageId);
        User.Manage.PackageId = 4;
        User.Manage.saveData();
        // The previous launch moved the stamp to today, so this second launch of the day keeps the
        // saved 4.
        TestGame.Launch();
        Assert.Equal(4, User.Manage.PackageId);
        TestGame.NoErrors();
    }

    static void SetDailyState(DateTime loginTime)
    {
        User user = User.Manage;
        // The stamp is saved with the current culture's DateTime format and read back with
        // Convert.ToDateTime under that same culture.
        user.loginTime = loginTime.ToString();
        user.PackageId = 4;
        user.GameIntervalNum = 3;
        user.firstDieForEveryDay = false;
        user.refreshRecordForEveryDay = false;
        user.ToDayIsShowPraise = false;
        user.saveData();
    }

    [Fact]
    public void SkinsStartWithTheDefaultAndAreNeverAddedTwice()
    {
        TestGame.NewInstall();
        TestGame.Launch();
        Assert.Equal(new[] { 3001 }, User.Manage.UserSkinArray);
        User.Manage.addSkin(3004);
        User.Manage.addSkin(3004);
        // The duplicate 3004 and the default 3001 are both ignored, and the order of first adds is
        // kept.
        User.Manage.addSkin(3001);
        Assert.Equal(new[] { 3001, 3004 }, User.Manage.UserSkinArray);

        // No saveData call comes before this relaunch, so the test expects addSkin to store the
        // list itself.
        TestGame.Launch();
        Assert.Equal(new[] { 3001, 3004 }, User.Manage.UserSkinArray);
        TestGame.NoErrors();
    }
}
