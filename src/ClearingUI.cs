/*
 * Drives the end-of-round results window, which shows the score, the gems gained, the best score
 * for the arena type just played, the progress of the current task and a timed gift. show fills
 * the score texts and calls gameObjShow. gameObjShow checks the task first: a finished task opens
 * a TaskAwardUI and registers gameObjShow as the previous layer. Otherwise it activates the
 * window, plays the "Clearing" animation and starts the gift countdown coroutine. Claiming the
 * gift raises UpDatePackage, which this window also listens to through init; that stores a new
 * wait time and restarts the countdown. Leaving the window goes through gotoUI, which runs the
 * target action and hides the window only after the closing animation finishes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;

public class ClearingUI : GameWindow
{

    [Tooltip("动画控制器")]
    [SerializeField]
    private new Animation anim;
    [Tooltip("礼包物体")]
    [SerializeField]
    private GameObject giftObj;
    [Tooltip("当前分数")]
    [SerializeField]
    private Text currentScore;
    [Tooltip("最高分物体")]
    [SerializeField]
    private GameObject maxScoreObj;
    [Tooltip("最高分数")]
    [SerializeField]
    private Text bestScore;
    [Tooltip("在线礼包时常")]
    [SerializeField]
    private Text packageTime;
    [Tooltip("任务总进度")]
    [SerializeField]
    private Text chalengeValue;
    [Tooltip("任务模块")]
    [SerializeField]
    private GameObject task;
    [Tooltip("当前任务进度条")]
    [SerializeField]
    private Image taskBar;
    [Tooltip("当前任务进度值")]
    [SerializeField]
    private Text taskValue;
    [Tooltip("当前任务描述")]
    [SerializeField]
    private Text taskDescribe;
    [Tooltip("在线礼包图标")]
    [SerializeField]
    private Image onlineGiftImage;
    [Tooltip("遮罩")]
    [SerializeField]
    private GameObject mask;
    [Tooltip("礼包可领取时动画")]
    [SerializeField]
    private GameObject giftGo;
    [Tooltip("破记录特效")]
    [SerializeField]
    private GameObject bestGo;
    [Tooltip("获得钻石")]
    [SerializeField]
    private Text gemText;
    [Tooltip("去广告按钮")]
    [SerializeField]
    private GameObject noAdsObj;
    [Tooltip("礼包钻石")]
    [SerializeField]
    private Text giftGem;

    /// <summary>
    /// 是否完成任务
    /// </summary>
    private bool isgetTaskAward;
    /// <summary>
    /// 掉落信息
    /// </summary>
    private Vector2 _gemDropVec;
    /// <summary>
    /// Works out, once, the point the claimed gems fly from: the gift object's local position plus
    /// its anchored position, shifted by (-20, -103), with z dropped when stored as a Vector2.
    /// Vector2.zero serves as the "not yet computed" marker, so a result of exactly zero is worked
    /// out again on every read.
    /// </summary>
    private Vector2 gemDropVec
    {
        get
        {
            if (_gemDropVec == Vector2.zero)
            {
                RectTransform rtf = giftObj.transform as RectTransform;
                _gemDropVec = rtf.localPosition + rtf.anchoredPosition3D + new Vector3(-20f, -103f, 0);
            }
            return _gemDropVec;
        }
    }

    /// <summary>
    /// Subscribes to UpDatePackage. onResult_GetPackage in this class raises the same event, so
    /// claiming the gift here runs upDatePackageId.
    /// </summary>
    public override void init()
    {
        EventManage.Manage.AddEventListener(EventKey.UpDatePackage, upDatePackageId);
    }
    /// <summary>
    /// 显示分数
    /// </summary>
    /// <param name="score">当前分数</param>
    public void show(bool isBreakARecord, int score, int gemNum)
    {
        currentScore.text = score + string.Empty;
        gemText.text = "+" + gemNum;
        // The best score follows the arena type just played: stage mode shows StageMaxScore, and
        // any other type shows EndlessScore.
        if (GameManage.Interface.CurrentArenaType.Equals(ArenaType.StageMode))
        {
            bestScore.text = User.Manage.StageMaxScore + string.Empty;
        }
        else
        {
            bestScore.text = User.Manage.EndlessScore + string.Empty;
        }
        // This is cleared before gameObjShow so that the task check reads real progress.
        // upDateTask sets it again only after it opens a task award.
        isgetTaskAward = false;
        gameObjShow();
        noAdsObj.SetActive(!GameManage.Interface.isNoAds);
        // With a new record, the record effect replaces the best-score block, so the two are never
        // visible together.
        bestGo.SetActive(isBreakARecord);
        maxScoreObj.SetActive(!isBreakARecord);
        GA_Ctrl.click_rankshare(isBreakARecord);
        GA_Ctrl.JieSuan_VideoLoaded(GameManage.Interface.IsRewardVideoAdLoaded);
    }
    /// <summary>
    /// 更新礼包领取时间
    /// </summary>
    private void upDatePackageId(object obj)
    {
        // The event argument must be a boxed int. Any other type throws an InvalidCastException on
        // this cast.
        int id = (int)obj;
        // Only ids below the row count get a new wait time; an id at or past the count hides the
        // gift. The clamp then only lifts ids of 0 or less up to 1. For example, with 5 rows id 0
        // becomes 1 and id 3 stays 3.
        if (id<DataManage.Manage.getTable<PackageData>().table.Count)
        {
            id = Mathf.Clamp(id, 1, DataManage.Manage.getTable<PackageData>().table.Count);
            PackageData data = DataManage.Manage.getTable<PackageData>().getData(id);
            User.Manage.setPackageTime(data.waitTime);
            upDatePackage();
        }
        else
        {
            giftObj.SetActive(false);
        }
        
    }
    /// <summary>
    /// 可领取
    /// </summary>
    private void upDatePackage()
    {
        // The countdown starts only while the window is active, because Unity cannot start a
        // coroutine on an inactive object. gameObjShow calls this again when the window is shown.
        if (gameObject.activeSelf)
        {
            // The coroutine is stopped and started by name, so a second call replaces the running
            // countdown instead of running a parallel one.
            StopCoroutine("upDatePackageTime");
            StartCoroutine("upDatePackageTime");
        }
    }
    /// <summary>
    /// 刷新礼包时间
    /// </summary>
    private IEnumerator upDatePackageTime()
    {
        if (User.Manage.PackageId < DataManage.Manage.getTable<PackageData>().table.Count)
        {
            // The gift stays hidden unless a rewarded video is loaded when the countdown starts.
            giftObj.SetActive(GameManage.Interface.IsRewardVideoAdLoaded);
            DateTime pauseT = Convert.ToDateTime(User.Manage.PackageTime);
            DateTime resumeT = DateTime.Now;
             
            // If local time has reached the unlock time, the claim state is shown at once with no
            // countdown.
            if (resumeT >= pauseT)
            {
                upDateTimeShow(0);
            }
            else
            {
                // Whole seconds left, rounded up. With 3.7 s left, seconds is 5 and the loop shows
                // 4, 3, 2, 1, 0 one second apart. Showing 0 unlocks the claim.
                int seconds = (int)Math.Ceiling((pauseT - resumeT).TotalSeconds) + 1;
                while (seconds > 0)
                {
                    seconds--;
                    upDateTimeShow(seconds);
                    // WaitForSeconds uses scaled time, so the countdown pauses while
                    // Time.timeScale is 0.
                    yield return new WaitForSeconds(1.0f);
                }
            }
        }
        else
        {
            giftObj.SetActive(false);
        }
    }
    /// <summary>
    /// 修改时间值
    /// </summary>
    /// <param name="seconds"></param>
    private void upDateTimeShow(int seconds)
    {
        // Zero or less means the wait is over. The reward for the current PackageId is shown, the
        // icon starts taking clicks, the timer hides and the claim animation turns on.
        if (seconds <= 0)
        {
            PackageData data = DataManage.Manage.getTable<PackageData>().getData(User.Manage.PackageId);
            giftGem.text = "+" + data.AwardNum;
            onlineGiftImage.raycastTarget = true;
            packageTime.gameObject.SetActive(false);
            giftGo.SetActive(true);
        }
        else
        {
            // A TimeSpan of whole seconds prints as hh:mm:ss, so 75 seconds shows 00:01:15.
            TimeSpan ts = new TimeSpan(0, 0, seconds);
            packageTime.text = ts.ToString();
            if (!packageTime.gameObject.activeSelf)
            {
                packageTime.gameObject.SetActive(true);
            }
        }
    }
    /// <summary>
    /// 领取离线礼包
    /// </summary>
    public void btnCallBack_GetPackage()
    {
        GA_Ctrl.JieSuan_GiftClick();
        SoundManager.Manage.playEffectById(1001);
        // With a video loaded, the gift is granted only if the video reports success. With none
        // loaded, it is granted at once.
        if (GameManage.Interface.IsRewardVideoAdLoaded)
        {
            AdMgr.Instance.ShowRewardVideoAd(onResult_GetPackage);
        }
        else
        {
            onResult_GetPackage(true);
        }
    }
    /// <summary>
    /// 领取结果回调
    /// </summary>
    private void onResult_GetPackage(bool result)
    {
        if (result)
        {
            // The icon stops taking clicks and the claim animation hides first, so no further
            // click is taken until upDateTimeShow unlocks the icon again.
            onlineGiftImage.raycastTarget = false;
            giftGo.SetActive(false);
            int id = User.Manage.PackageId;
            // The row is read for the id captured before the event is raised, so the gems granted
            // match the gift that was claimed.
            PackageData data = DataManage.Manage.getTable<PackageData>().getData(id);
            EventManage.Manage.InvokeEvent(EventKey.UpDatePackage, id);
            GemManage.Instance.onGemChange(data.AwardNum, gemDropVec);
        }
    }
    /// <summary>
    /// 返回
    /// </summary>
    public void btnCallBack_ReturnHall()
    {
        GA_Ctrl.JieSuan_GoHomeClick();
        SoundManager.Manage.playEffectById(1001);
        // Returning to the hall passes isReturn false, so no previous layer is registered and this
        // window stays hidden afterwards.
        gotoUI(() => EventManage.Manage.InvokeEvent(EventKey.ReturnToTheHall, null), false);
    }
    /// <summary>
    /// 重新开始,回调
    /// </summary>
    public void btnCallBack_restar()
    {
        SoundManager.Manage.playEffectById(1001);
        gotoUI(() => EventManage.Manage.InvokeEvent(EventKey.GameEnterArena,null), false);
        GA_Ctrl.JieSuan_RestarClick();
    }
    /// <summary>
    /// 皮肤
    /// </summary>
    public void btnCallBack_Skin()
    {
        SoundManager.Manage.playEffectById(1001);
        // The store and settings pass isReturn true, which registers gameObjShow as the previous
        // layer for the opened window to return to.
        gotoUI(() => 
        {
            WindowManage.Manage.createWindow<StoreUI>(WindowID.StoreUI, (StoreUI storeUI) => 
            {
                storeUI.show();
            });
        }, true);
    }
    /// <summary>
    /// 设置
    /// </summary>
    public void btnCallBack_Seting()
    {
        SoundManager.Manage.playEffectById(1001);
        gotoUI(()=> 
        {
            WindowManage.Manage.createWindow<SetingUI>(WindowID.SetingUI, (SetingUI ws) =>
            {
                ws.showSeting();
            });
        }, true);
    }
    /// <summary>
    /// 推特
    /// </summary>
    public void btnCallBack_Twitter()
    {
        // Takes the same path as the return-to-hall button, including its analytics call.
        btnCallBack_ReturnHall();
    }
    /// <summary>
    /// 去广告
    /// </summary>
    public void btnCallBack_notAds()
    {
        ZALNERIO.IAPCtrl.BuyProduct("1001",onResult_ads);
    }
    /// <summary>
    /// 去广告回调
    /// </summary>
    /// <param name="result"></param>
    private void onResult_ads(bool result)
    {
        // Only a successful purchase turns ads off and hides the button; a failed purchase leaves
        // both unchanged.
        if (result)
        {
            GameManage.Interface.isNoAds = true;
            noAdsObj.SetActive(false);
        }
    }
    /// <summary>
    /// 转到另一个界面
    /// </summary>
    /// <param name="actionCallBack"></param>
    private void gotoUI(Action actionCallBack,bool isReturn=true)
    {
        // The mask stays up for the length of the closing animation, and gameObjShow lowers it
        // again.
        mask.SetActive(true);
        if (isReturn)
        {
            WindowManage.Manage.addPreviousLayer(gameObjShow);
        }
        // The action and the hide run only in the animation's finish callback, with the action
        // first.
        playFinishAnimation(anim, "Clearing", () =>
        {
            actionCallBack();
            gameObject.SetActive(false);
        }, -1f);
    }
    /// <summary>
    /// UI显示
    /// </summary>
    private void gameObjShow()
    {
        mask.SetActive(false);
        // upDateTask runs before the window is activated. If it opens a task award, the window is
        // left as it is until the registered gameObjShow is called again.
        bool isAccomplish = false;
        upDateTask(ref isAccomplish);
        if (!isAccomplish)
        {
            gameObject.SetActive(true);
            anim.Play("Clearing");
            upDatePackage();
        }
    }
    /// <summary>
    /// 更新任务数据
    /// </summary>
    private void upDateTask(ref bool isAccomplish)
    {
        int taskNum = DataManage.Manage.getTable<TaskData>().table.Count;
        // Valid TaskIds run up to the row count. Past the count, every task is done and the task
        // block is hidden.
        if (User.Manage.TaskId <= taskNum)
        {
            chalengeValue.text = string.Format("challenge {0:D}/{1:D}", User.Manage.TaskId, taskNum);
            TaskData data = DataManage.Manage.getTable<TaskData>().getData(User.Manage.TaskId);
            int value = 0;
            // The task type picks which stored player statistic counts as progress. An unknown
            // type leaves the progress at 0.
            switch (data.type)
            {
                case 1:
                    value = User.Manage.GameNum;
                    break;
                case 2:
                    value = User.Manage.EndlessScore;
                    break;
                case 3:
                    value = User.Manage.ArenaLevel;
                    break;
                case 4:
                    value = User.Manage.UserSkinArray.Length;
                    break;
                case 5:
                    value = User.Manage.SinglePassMaxNum;
                    break;
                case 6:
                    value = User.Manage.RiseAgainCount;
                    break;
                case 7:
                    value = User.Manage.ThroughObstacles;
                    break;
            }
            taskDescribe.text = data.name;
            // After an award, isgetTaskAward stays true until the next show. When gameObjShow is
            // called again, the new task therefore reads 0 progress and cannot complete on the
            // same results screen.
            value = isgetTaskAward ? 0 : value;
            // Progress at or above the target completes the task and is capped for display. For
            // example, 12 games against a target of 10 shows 10/10 and a full bar.
            isAccomplish = value >= data.param;
            value = isAccomplish ? data.param : value;
            taskValue.text = string.Format("{0:D}/{1:D}", value, data.param);
            // Multiplying by 1.0f forces float division, so 3 of 10 fills 0.3 instead of 0.
            taskBar.fillAmount = Mathf.Clamp01(value / (data.param * 1.0f));
            if (isAccomplish)
            {
                WindowManage.Manage.addPreviousLayer(gameObjShow);
                WindowManage.Manage.createWindow<TaskAwardUI>(WindowID.TaskAwardUI, (TaskAwardUI taskAwardUI) =>
                {
                    taskAwardUI.showTaskAward(data.param, data.AwardNum, data.name);
                });
                // The id advances right after the award opens, so the analytics call below reports
                // the next task's id whenever a task was completed.
                isgetTaskAward = true;
                User.Manage.TaskId++;
            }
            GA_Ctrl.click_Challenge(User.Manage.TaskId + string.Empty,isAccomplish);
        }
        else
        {
            task.SetActive(false);
        }

    }

}
