/*
 * Reward popup that shows an amount and grants the gems only when it closes. The close button
 * raises the mask, starts the gem effect from a fixed point and plays "OnlineGift". When the
 * animation finishes, the popup optionally returns to the previous layer, hides itself and runs
 * the stored callback.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class ShowGiftUI : GameWindow
{

    [Tooltip("动画控制器")]
    [SerializeField]
    private Animation anim;
    [Tooltip("奖励")]
    [SerializeField]
    private Text award;
    [Tooltip("遮罩")]
    [SerializeField]
    private GameObject mask;
    [Tooltip("背景光")]
    [SerializeField]
    private Transform guangTm;

    bool isReturnToThePrevious;

    Action actionCallBack;

    int awardGem;
    /// <summary>
    /// 显示
    /// </summary>
    public void show(int awardNum, bool isReturnToThePrevious = false, Action actionCallBack = null)
    {
        mask.SetActive(false);
        award.text = "x" + awardNum;
        awardGem = awardNum;
        this.isReturnToThePrevious = isReturnToThePrevious;
        this.actionCallBack = actionCallBack;
        gameObject.SetActive(true);
    }

    /// <summary>
    /// 关闭界面
    /// </summary>
    public void btnCallBack_Close()
    {
        SoundManager.Manage.playEffectById(1001);
        mask.SetActive(true);
        // The gems are granted from the fixed point (85, -150) as soon as close is pressed, before
        // the closing animation ends.
        GemManage.Instance.onGemChange(awardGem,new Vector2(85,-150));
        playFinishAnimation(anim, "OnlineGift", () =>
        {
            if (isReturnToThePrevious)
            {
                WindowManage.Manage.onReturnToThePreviousLayer();
            }
            gameObject.SetActive(false);
            // The callback runs after the window is hidden.
            if (actionCallBack != null)
            {
                actionCallBack();
            }
        }, -1f);
    }

    private void Update()
    {
        // Turns the background light by one degree per frame, so the spin speed follows the frame
        // rate.
        guangTm.Rotate(-guangTm.forward);
    }
}
