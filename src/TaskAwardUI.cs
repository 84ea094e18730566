using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The finished challenge and its award; claiming grants the gems and returns to the results.
/// </summary>
public class TaskAwardUI : GameWindow
{
    [Tooltip("任务描述")]
    [SerializeField]
    private Text taskDescribe;
    [Tooltip("任务进度值")]
    [SerializeField]
    private Text taskValue;
    [Tooltip("奖励")]
    [SerializeField]
    private Text award;

    private int awardNum;

    /// <summary>
    /// 显示任务奖励
    /// </summary>
    public void showTaskAward(int param, int awardNum, string name)
    {
        taskDescribe.text = name;
        taskValue.text = string.Format("{0:D}/{0:D}", param);
        award.text = "+" + awardNum;
        this.awardNum = awardNum;
        gameObject.SetActive(true);
    }

    /// <summary>
    /// 领取
    /// </summary>
    public void btnCallBack_Get()
    {
        SoundManager.Manage.playEffectById(1001);
        GemManage.Instance.onGemChange(awardNum, Vector2.zero);
        WindowManage.Manage.onReturnToThePreviousLayer();
        gameObject.SetActive(false);
    }
}
