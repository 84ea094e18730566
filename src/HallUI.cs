/*
 * Main menu window. init shows the best stage and endless scores and activates the menu. The two
 * mode buttons play "HallAnimation", then set the arena type, raise GameEnterArena and hide the
 * menu. The store, settings and sign-in buttons go through gotoUI, which registers returnCallBack
 * as the previous layer so the menu can be brought back with its animation.
 */
using UnityEngine;
using UnityEngine.UI;

public class HallUI : GameWindow
{
    [Space(20f)]
    [Tooltip("动画")]
    [SerializeField]
    private new Animation anim;
    [Tooltip("遮罩")]
    [SerializeField]
    private GameObject mask;
    [Tooltip("分数文本数组")]
    [SerializeField]
    private Text[] scoreTextAry;

    /// <summary>
    /// 初始化
    /// </summary>
    public void init()
    {
        // Index 0 holds the stage score and index 1 the endless score, so the array needs at least
        // two entries.
        scoreTextAry[0].text = User.Manage.StageMaxScore + string.Empty;
        scoreTextAry[1].text = User.Manage.EndlessScore + string.Empty;
        gameObject.SetActive(true);
    }
    /// <summary>
    /// 闯关模式
    /// </summary>
    public void btnCallBack_StageMode()
    {
        SoundManager.Manage.playEffectById(1001);
        playFinishAnimation(anim, "HallAnimation", () =>
        {
            // The arena type is set before GameEnterArena is raised. ClearingUI and RiseAgainUI
            // read it later to choose which best score to show.
            GameManage.Interface.CurrentArenaType = ArenaType.StageMode;
            EventManage.Manage.InvokeEvent(EventKey.GameEnterArena,false);
            gameObject.SetActive(false);
        },-2.5f);
    }
    /// <summary>
    /// 无尽模式
    /// </summary>
    public void btnCallBack_EndlessMode()
    {
        SoundManager.Manage.playEffectById(1001);
        playFinishAnimation(anim, "HallAnimation", () =>
        {
            GameManage.Interface.CurrentArenaType = ArenaType.EndlessMode;
            EventManage.Manage.InvokeEvent(EventKey.GameEnterArena, false);
            gameObject.SetActive(false);
        },-2.5f);
    }
    /// <summary>
    /// 皮肤
    /// </summary>
    public void btnCallBack_Skin()
    {
        GA_Ctrl.click_Skin();
        gotoUI(() =>
        {
            WindowManage.Manage.createWindow<StoreUI>(WindowID.StoreUI, (StoreUI storeUI) => { storeUI.show(); });
        });
    }
    /// <summary>
    /// 设置
    /// </summary>
    public void btnCallBack_Seting()
    {
        GA_Ctrl.click_Set();
        gotoUI(()=> 
        {
            WindowManage.Manage.createWindow<SetingUI>(WindowID.SetingUI, (SetingUI ws) =>
            {
                ws.showSeting();
            });
        });
    }
    /// <summary>
    /// 签到
    /// </summary>
    public void btnCallBack_Sign()
    {
        gotoUI(() =>
        {
            WindowManage.Manage.createWindow<DailyBonusUI>(WindowID.DailyBonusUI, (DailyBonusUI dailyBonusUI) =>
            {
                // Passing true shows the back button.
                dailyBonusUI.show(true);
            });
        });
    }
    /// <summary>
    /// 返回
    /// </summary>
    public void returnCallBack()
    {
        // Lowers the mask that gotoUI raised and replays the entry animation.
        mask.SetActive(false);
        gameObject.SetActive(true);
        anim.Play("HallAnimation");
    }
    /// <summary>
    /// 跳转到另外一个界面
    /// </summary>
    /// <param name="actionCallBack"></param>
    private void gotoUI(System.Action actionCallBack)
    {
        SoundManager.Manage.playEffectById(1001);
        mask.SetActive(true);
        // The previous layer is registered before the animation starts. The menu itself is not
        // hidden here; only the target window's creation waits for the animation.
        WindowManage.Manage.addPreviousLayer(returnCallBack);
        playFinishAnimation(anim, "HallAnimation", () =>
        {
            actionCallBack();
        },-1f);
    }

}
