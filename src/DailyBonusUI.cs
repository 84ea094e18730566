/*
 * Shows the daily login reward window. On the first show it attaches a DailyBonusItem to each
 * configured slot object and gives it the LoginPackData row for its position. Every show then
 * refreshes all slots from one shared flag that says whether today's reward may be claimed.
 * canGetGift sets that flag and upDateTime shows a countdown text. Claiming clears the flag,
 * raises UpDateDailyBonus with the day id, grants the gems and closes the window once the gem
 * animation ends.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class DailyBonusUI : GameWindow
{

    [Tooltip("物品集合")]
    [SerializeField]
    private GameObject[] itemArray;
    [Tooltip("标题")]
    [SerializeField]
    private Text remainingTime;
    [Tooltip("返回")]
    [SerializeField]
    private GameObject backGo;

    private DailyBonusItem[] bonusArray;

    private bool _isCanGetGift;
    private bool isCanGetGift
    {
        get
        {
            return _isCanGetGift;
        }
        set
        {
            _isCanGetGift = value;
        }
    }

    /// <summary>
    /// 显示
    /// </summary>
    public void show(bool isShowBack)
    {
        if (bonusArray == null)
        {
            bonusArray = new DailyBonusItem[itemArray.Length];
            for (int i = 0; i < itemArray.Length; i++)
            {
                // Slot i gets row i + 1, so rows are read from id 1 upward, one row per slot
                // object.
                LoginPackData data = DataManage.Manage.getTable<LoginPackData>().getData(i + 1);
                DailyBonusItem item = itemArray[i].AddComponent<DailyBonusItem>();
                item.init(data, getGift);
                bonusArray[i] = item;
            }
        }
        // This runs on every show, including the first, so slot states follow the current
        // DailyBonusId.
        changeGiftState();
        backGo.SetActive(isShowBack);
        gameObject.SetActive(true);
    }
    /// <summary>
    /// 更新时间
    /// </summary>
    /// <param name="seconds"></param>
    public void upDateTime(int seconds)
    {
        TimeSpan ts = new TimeSpan(0, 0, seconds);
        remainingTime.text = ts.ToString();
    }
    /// <summary>
    /// 可以领取礼包
    /// </summary>
    public void canGetGift()
    {
        upDateTime(0);
        // This only sets the flag. The slots pick it up on the next show or claim, not now.
        isCanGetGift = true;
    }
    /// <summary>
    /// 改变礼包状态
    /// </summary>
    private void changeGiftState()
    {
        for (int i = 0; i < bonusArray.Length; i++)
        {
            bonusArray[i].updateState(isCanGetGift);
        }
    }
    /// <summary>
    /// 领取礼包
    /// </summary>
    private void getGift(LoginPackData data, Vector2 vec)
    {
        GA_Ctrl.click_Signin(true);
        isCanGetGift = false;
        EventManage.Manage.InvokeEvent(EventKey.UpDateDailyBonus, data.id);
        changeGiftState();
        // The gem burst starts 5 units below the clicked slot's local position.
        vec.y -= 5f;
        GemManage.Instance.onGemChange(data.AwardNum, vec);
        // The window leaves only when GemManage reports that the gem animation has ended.
        GemManage.Instance.addPlayEndEvent(()=>
        {
            WindowManage.Manage.onReturnToThePreviousLayer();
            gameObject.SetActive(false);
        });
    }

    /// <summary>
    /// 关闭
    /// </summary>
    public void btnCallBack_Close()
    {
        SoundManager.Manage.playEffectById(1001);
        WindowManage.Manage.onReturnToThePreviousLayer();
        gameObject.SetActive(false);
    }

}
