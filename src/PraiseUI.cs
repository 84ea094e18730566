/*
 * Rating prompt with two answers: accepting calls AdMgr.btnYes, and refusing increments the stored
 * refusal count. Either answer then runs the callback passed to showPraise, if any, and hides the
 * window.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class PraiseUI : GameWindow
{
    private Action actionCallBack;

    /// <summary>
    /// 设置评价
    /// </summary>
    /// <param name="actionCallBack"></param>
    public void showPraise(Action actionCallBack)
    {
        this.actionCallBack = actionCallBack;
        gameObject.SetActive(true);
    }


    /// <summary>
    /// 好评
    /// </summary>
    public void btnCallBack_Ok()
    {
        SoundManager.Manage.playEffectById(1001);
        AdMgr.Instance.btnYes();
        hide();
    }

    /// <summary>
    /// 拒绝
    /// </summary>
    public void btnCallBack_No()
    {
        SoundManager.Manage.playEffectById(1001);
        User.Manage.RefusedToNumber++;
        hide();
    }

    /// <summary>
    /// 隐藏
    /// </summary>
    private void hide()
    {
        // The callback runs before the window is deactivated.
        if (actionCallBack != null)
        {
            actionCallBack();
        }
        gameObject.SetActive(false);
    }
}
