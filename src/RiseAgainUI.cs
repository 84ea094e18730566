/*
 * Revive offer shown at the end of a run. It displays the best and current scores, plus level
 * progress in stage mode, and drains a ring over about ten seconds. Asking for a rewarded video
 * stops the countdown. A successful video raises GameContinue, while a failed video or an empty
 * ring raises GameClearing. Every path ends by deactivating the window.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using System;

public class RiseAgainUI : GameWindow
{

    [Tooltip("历史最高分")]
    [SerializeField]
    private Text maxScore;
    [Tooltip("当前分数")]
    [SerializeField]
    private Text score;
    [Tooltip("生命圈")]
    [SerializeField]
    private Image biosphere;
    [Tooltip("进度条物体")]
    [SerializeField]
    private GameObject progressbar;
    [Tooltip("进度条")]
    [SerializeField]
    private Image bar;
    [Tooltip("赛场等级")]
    [SerializeField]
    private Text level;
    [Tooltip("百分比")]
    [SerializeField]
    private Text completed;

    /// <summary>
    /// 是否在看视频
    /// </summary>
    private bool isWatching;

    /// <summary>
    /// 显示界面
    /// </summary>
    public void show(float fillAmount)
    {
        if (GameManage.Interface.CurrentArenaType.Equals(ArenaType.StageMode))
        {
            maxScore.text = User.Manage.StageMaxScore + string.Empty;
            bar.fillAmount = fillAmount;
            level.text = "level" + User.Manage.ArenaLevel;
            // The fill is truncated to a whole percent, so 0.678 shows 67%.
            completed.text = (int)(fillAmount * 100) + "%";
            progressbar.SetActive(true);
        }
        else
        {
            maxScore.text = User.Manage.EndlessScore + string.Empty;
            progressbar.SetActive(false);
        }
        score.text = GameManage.Interface.PlayScore + string.Empty;
        gameObject.SetActive(true);
        // Started on each show; toDecrease resets the ring and the watching flag itself.
        StartCoroutine(toDecrease());
    }
    /// <summary>
    /// 再看一次
    /// </summary>
    public void btnCallBack_Continue()
    {
        SoundManager.Manage.playEffectById(1001);
        // Setting the flag ends the countdown loop on its next frame without going through
        // btnCallBack_Back.
        isWatching = true;
        GA_Ctrl.Fuhuo_VideoWatchClick();
        AdMgr.Instance.ShowRewardVideoAd(onResult_Again);
    }

    /// <summary>
    /// 倒计时
    /// </summary>
    /// <returns></returns>
    private IEnumerator toDecrease()
    {
        isWatching = false;
        biosphere.fillAmount = 1;
        // With startTime at 0, the tick plays on the first frame once the app has run for over a
        // second, then about once per unscaled second.
        float startTime = 0;
        while (biosphere.fillAmount > 0 && !isWatching)
        {
            if (Time.realtimeSinceStartup - startTime > 1f)
            {
                startTime = Time.realtimeSinceStartup;
                SoundManager.Manage.playEffectById(3003);
            }
            // Uses scaled delta time, so at 60 frames per second each frame removes about 0.0017
            // and the ring empties in about ten game seconds.
            biosphere.fillAmount -= Time.deltaTime / 10;
            yield return new WaitForEndOfFrame();
        }
        if (!isWatching)
        {
            btnCallBack_Back();
        }
    }

    /// <summary>
    /// 返回
    /// </summary>
    public void btnCallBack_Back()
    {
        GA_Ctrl.Fuhuo_ContinueClick();
        // Leaving this way also requests an interstitial ad before the end-of-game event.
        AdMgr.Instance.ShowInterAd();
        SoundManager.Manage.playEffectById(1001);
        EventManage.Manage.InvokeEvent(EventKey.GameClearing, null);
        closeWindow();
    }

    /// <summary>
    /// 回调是否再来一局
    /// </summary>
    /// <param name="result"></param>
    private void onResult_Again(bool result)
    {
        // A result that arrives after the window has closed is ignored, so no second end-of-game
        // event is raised.
        if (gameObject.activeSelf)
        {
            if (result)
            {
                EventManage.Manage.InvokeEvent(EventKey.GameContinue, null);
                closeWindow();
            }
            else
            {
                EventManage.Manage.InvokeEvent(EventKey.GameClearing, null);
                closeWindow();
            }
        }
    }
    /// <summary>
    /// 关闭窗口
    /// </summary>
    private void closeWindow()
    {
        gameObject.SetActive(false);
    }
}
