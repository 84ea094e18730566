using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// 游戏管理类: the game's start. It opens the hall, keeps the round's score and gems, ends a
/// round into the results, moves the daily sign-in on and keeps the sign-in window told of its wait.
/// </summary>
public class GameManage : SingleClass<GameManage>
{
    public ArenaType CurrentArenaType;

    /// <summary>
    /// The round's score; the round sets it.
    /// </summary>
    public int PlayScore { get; set; }

    /// <summary>
    /// The gems the round picked up; the round sets them.
    /// </summary>
    public int PlayGem { get; set; }

    public bool IsRewardVideoAdLoaded
    {
        get
        {
            return AdMgr.Instance.IsRewardVideoAdLoaded;
        }
    }

    /// <summary>
    /// Kept as PlayerPrefs "NoAsd", the flag AdMgr reads: 1 stops interstitials and banners. A banner
    /// already on screen is hidden first, since AdMgr hides none once the flag is set.
    /// </summary>
    public bool isNoAds
    {
        get
        {
            return PlayerPrefs.GetInt("NoAsd") == 1;
        }
        set
        {
            if (value)
            {
                AdMgr.Instance.HideBannerAd();
            }
            PlayerPrefs.SetInt("NoAsd", value ? 1 : 0);
        }
    }

    DailyBonusUI dailyBonusUI;

    void Start()
    {
        User.Manage.checkLoginDay();
        EventManage.Manage.AddEventListener(EventKey.ReturnToTheHall, showHall);
        EventManage.Manage.AddEventListener(EventKey.GameEnterArena, enterArena);
        EventManage.Manage.AddEventListener(EventKey.GameClearing, gameClearing);
        EventManage.Manage.AddEventListener(EventKey.UpDateDailyBonus, upDateDailyBonus);
        WindowManage.Manage.createWindow<DailyBonusUI>(WindowID.DailyBonusUI, (DailyBonusUI ui) => dailyBonusUI = ui);
        showHall(null);
        StartCoroutine(upDateDailyBonusTime());
    }

    /// <summary>
    /// 大厅
    /// </summary>
    void showHall(object obj)
    {
        WindowManage.Manage.createWindow<HallUI>(WindowID.HallUI, (HallUI hallUI) => hallUI.init());
    }

    /// <summary>
    /// 新的一局
    /// </summary>
    void enterArena(object obj)
    {
        PlayScore = 0;
        PlayGem = 0;
        Debug.Log("Round start: " + CurrentArenaType);
    }

    /// <summary>
    /// 结算: counts the game, saves a beaten best score, adds the round's gems and opens the results.
    /// </summary>
    void gameClearing(object obj)
    {
        User user = User.Manage;
        user.GameNum++;
        bool isBreakARecord = false;
        if (CurrentArenaType.Equals(ArenaType.StageMode) && PlayScore > user.StageMaxScore)
        {
            user.StageMaxScore = PlayScore;
            isBreakARecord = true;
        }
        else if (CurrentArenaType.Equals(ArenaType.EndlessMode) && PlayScore > user.EndlessScore)
        {
            user.EndlessScore = PlayScore;
            isBreakARecord = true;
        }
        user.saveData();
        if (PlayGem != 0)
        {
            GemManage.Instance.onGemChange(PlayGem);
        }
        WindowManage.Manage.createWindow<ClearingUI>(WindowID.ClearingUI, (ClearingUI clearingUI) =>
        {
            // A fresh install has no gift wait yet: the first one starts here.
            if (string.IsNullOrEmpty(user.PackageTime))
            {
                EventManage.Manage.InvokeEvent(EventKey.UpDatePackage, user.PackageId);
            }
            clearingUI.show(isBreakARecord, PlayScore, PlayGem);
        });
    }

    /// <summary>
    /// 签到后: the next day's award, claimable in a day.
    /// </summary>
    void upDateDailyBonus(object obj)
    {
        User user = User.Manage;
        user.DailyBonusId = user.DailyBonusId < DataManage.Manage.getTable<LoginPackData>().table.Count ? user.DailyBonusId + 1 : 1;
        user.setDailyBonusTime(24 * 3600);
        user.saveData();
    }

    /// <summary>
    /// Tells the sign-in window each second what is left of the wait, or that the award can be claimed.
    /// </summary>
    IEnumerator upDateDailyBonusTime()
    {
        while (true)
        {
            // Never set (a fresh install) counts as a wait already over.
            DateTime endTime = string.IsNullOrEmpty(User.Manage.DailyBonusTime) ? DateTime.MinValue : Convert.ToDateTime(User.Manage.DailyBonusTime);
            if (endTime <= DateTime.Now)
            {
                dailyBonusUI.canGetGift();
            }
            else
            {
                dailyBonusUI.upDateTime((int)(endTime - DateTime.Now).TotalSeconds);
            }
            yield return new WaitForSeconds(1);
        }
    }
}
