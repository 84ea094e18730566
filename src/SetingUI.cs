/*
 * Settings window with a sound on/off toggle and a control value from 1 to 10. The sound state
 * goes to SoundManager as soon as a button is pressed. The value is kept locally and saved to
 * User.Manage.Operate only on back. Back plays the "seting" animation behind the mask and then
 * returns to the previous layer.
 */
using UnityEngine;
using UnityEngine.UI;

public class SetingUI : GameWindow
{
    [Tooltip("音乐按钮 开")]
    [SerializeField]
    private GameObject bgmOn;
    [Tooltip("音乐按钮 关")]
    [SerializeField]
    private GameObject bgmOff;
    [Tooltip("动画组件")]
    [SerializeField]
    private new Animation anim;
    [Tooltip("遮罩")]
    [SerializeField]
    private GameObject mask;
    [Tooltip("滑动值")]
    [SerializeField]
    private Text operate;

    private int _operateValue;
    /// <summary>
    ///  滑动值
    /// </summary>
    private int operateValue
    {
        get
        {
            return _operateValue;
        }
        set
        {
            _operateValue = value;
            // Every write clamps to 1-10 and refreshes the text, so 10 plus 1 stays 10 and 1 minus
            // 3 becomes 1.
            _operateValue = Mathf.Clamp(_operateValue, 1, 10);
            operate.text = _operateValue + string.Empty;
        }
    }
    /// <summary>
    /// 显示
    /// </summary>
    public void showSeting()
    {
        // A stored state of 1 shows the off button, and any other value shows the on button.
        bgmOn.SetActive(SoundManager.Manage.SavePlayState != 1);
        bgmOff.SetActive(SoundManager.Manage.SavePlayState == 1);
        mask.SetActive(false);
        gameObject.SetActive(true);
        operateValue = User.Manage.Operate;
        anim.Play("seting");
    }
    /// <summary>
    /// 设置声效音效
    /// </summary>
    /// <param name="state"></param>
    public void btnCallBack_SetSoundState(int state)
    {
        // A state of 0 shows the on button and 1 shows the off button. Any other value hides both
        // but is still saved.
        bgmOn.SetActive(state == 0);
        bgmOff.SetActive(state == 1);
        SoundManager.Manage.playEffectById(1001);
        SoundManager.Manage.SavePlayState = state;
    }
    /// <summary>
    /// 滑动值改变
    /// </summary>
    public void btnCallBack_Operate(int value)
    {
        SoundManager.Manage.playEffectById(1001);
        // The button's value is added as a signed step, and the setter clamps the sum.
        operateValue += value;
    }
    /// <summary>
    /// 返回
    /// </summary>
    public void btnCallBack_Back()
    {
        SoundManager.Manage.playEffectById(1001);
        
        // Only a changed value is written back.
        if (operateValue != User.Manage.Operate)
        {
            User.Manage.Operate = operateValue;
        }
        mask.SetActive(true);
        playFinishAnimation(anim, "seting", () =>
        {
            WindowManage.Manage.onReturnToThePreviousLayer();
            gameObject.SetActive(false);
        }, -1f);
    }
}
