/*
 * Online gift reward popup. show grants the gems at once, displays the amount, and offers a second
 * grant of the same amount through a rewarded video when one is loaded. Closing raises the mask,
 * plays the "OnlineGift" animation and then returns to the previous layer.
 */
using UnityEngine;
using UnityEngine.UI;

public class OnlineGift : GameWindow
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
    [Tooltip("再次领取按钮")]
    [SerializeField]
    private GameObject oneMore;

    private int awardNum;

    /// <summary>
    /// 显示
    /// </summary>
    public void show(int awardNum)
    {
        // The gems are granted as soon as the popup appears, not when it closes.
        GemManage.Instance.onGemChange(awardNum,Vector2.zero);
        mask.SetActive(false);
        this.awardNum = awardNum;
        award.text = "x" + awardNum;
        gameObject.SetActive(true);
        oneMore.SetActive(GameManage.Interface.IsRewardVideoAdLoaded);
    }
    /// <summary>
    /// 再次领取
    /// </summary>
    public void btnCallBack_OneMore()
    {
        GA_Ctrl.click_Gift(true);
        AdMgr.Instance.ShowRewardVideoAd(onResult_OneMore);
        // The popup hides right after the video is requested and does not return to the previous
        // layer. The second grant arrives only if the video reports success.
        gameObject.SetActive(false);
    }
    /// <summary>
    /// 领取结果回调
    /// </summary>
    /// <param name="result"></param>
    private void onResult_OneMore(bool result)
    {
        if (result)
        {
            GemManage.Instance.onGemChange(awardNum, Vector2.zero);
        }
    }

    /// <summary>
    /// 关闭界面
    /// </summary>
    public void btnCallBack_Close()
    {
        SoundManager.Manage.playEffectById(1001);
        mask.SetActive(true);
        playFinishAnimation(anim, "OnlineGift", () =>
        {
            WindowManage.Manage.onReturnToThePreviousLayer();
            gameObject.SetActive(false);
        }, -1f);
    }

    private void Update()
    {
        // Turns the background light by one degree per frame, so the spin speed follows the frame
        // rate.
        guangTm.Rotate(-guangTm.forward);
    }
}
