/*
 * One day's slot in the daily login reward list. It finds its child objects by name, shows the day
 * name and gem amount, and switches its claim button and claimed marker through a GiftState.
 * DailyBonusUI adds this component at runtime, calls init once with the day's data and a callback,
 * and calls updateState whenever the claim state changes. A click marks the slot claimed and
 * reports its data and local position back.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
public class DailyBonusItem : MonoBehaviour
{

    private GameObject received;
    private GameObject receive;
    private LoginPackData packData;
    private Text dayText;
    private Text award;
    Action<LoginPackData, Vector2> actionCallBack;
    private GiftState _giftState;
    /// <summary>
    /// Setting the state also sets which child marker is active; at most one of the two is active
    /// in any state.
    /// </summary>
    private GiftState giftState
    {
        get
        {
            return _giftState;
        }
        set
        {
            switch (value)
            {
                case GiftState.AbleToGet:
                    receive.SetActive(true);
                    received.SetActive(false);
                    break;
                case GiftState.AlreadyGet:
                    receive.SetActive(false);
                    received.SetActive(true);
                    break;
                case GiftState.NotGet:
                    receive.SetActive(false);
                    received.SetActive(false);
                    break;
            }
            _giftState = value;
        }
    }

    /// <summary>
    /// 初始化
    /// </summary>
    /// <param name="data"></param>
    public void init(LoginPackData data, Action<LoginPackData, Vector2> actionCallBack)
    {
        // received doubles as the initialised flag, so repeat calls keep the first data and
        // callback. The children Received, Receive, Day and Award must exist, or Find returns null
        // and this line throws.
        if (received == null)
        {
            packData = data;
            received = transform.Find("Received").gameObject;
            receive = transform.Find("Receive").gameObject;
            dayText = transform.Find("Day").GetComponent<Text>();
            dayText.text = packData.name;
            award = transform.Find("Award").GetComponent<Text>();
            award.text = packData.AwardNum + string.Empty;
            Button button = receive.GetComponent<Button>();
            button.onClick.AddListener(btnCallBack_Get);
            this.actionCallBack = actionCallBack;
        }
    }
    /// <summary>
    /// 领取礼包
    /// </summary>
    private void btnCallBack_Get()
    {
        SoundManager.Manage.playEffectById(1001);
        // The slot turns to claimed before the callback runs, and the callback then refreshes
        // every slot.
        giftState = GiftState.AlreadyGet;
        if (actionCallBack != null)
        {
            actionCallBack(packData, transform.localPosition);
        }
    }
    /// <summary>
    /// 更新状态
    /// </summary>
    /// <param name="isCanGetGift"></param>
    public void updateState(bool isCanGetGift)
    {
        // Only the slot whose id equals DailyBonusId can be claimable, and only while the window
        // allows it. Lower ids show as claimed and higher ids as not reached. For example, with
        // DailyBonusId 3, days 1 and 2 show claimed, and day 3 shows its button only if
        // isCanGetGift is true.
        if (packData.id.Equals(User.Manage.DailyBonusId))
        {
            giftState = isCanGetGift ? GiftState.AbleToGet : GiftState.NotGet;
        }
        else
        {
            giftState = packData.id < User.Manage.DailyBonusId ? GiftState.AlreadyGet : GiftState.NotGet;
        }
    }
}
