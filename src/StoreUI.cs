using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Skin store: the skins of SkinData, each owned or not and the one in use, and the player's gems.
/// Tapping a skin uses it when owned, else buys it when the gems suffice.
/// </summary>
public class StoreUI : GameWindow
{
    [Tooltip("皮肤集合")]
    [SerializeField]
    private GameObject[] itemArray;
    [Tooltip("钻石数")]
    [SerializeField]
    private GemUI gemUI;

    private SkinData[] skinArray;

    /// <summary>
    /// 显示
    /// </summary>
    public void show()
    {
        // Item i is bound to the i-th row of SkinData, as DailyBonusUI binds its days.
        if (skinArray == null)
        {
            skinArray = new SkinData[itemArray.Length];
            for (int i = 0; i < itemArray.Length; i++)
            {
                SkinData data = DataManage.Manage.getTable<SkinData>().table[i];
                skinArray[i] = data;
                itemArray[i].transform.Find("Price").GetComponent<Text>().text = data.price + string.Empty;
                itemArray[i].GetComponent<Button>().onClick.AddListener(() => btnCallBack_Skin(data));
            }
        }
        upDateItems();
        gameObject.SetActive(true);
    }

    private void upDateItems()
    {
        gemUI.onGemChange(User.Manage.Gem + string.Empty);
        for (int i = 0; i < itemArray.Length; i++)
        {
            itemArray[i].transform.Find("Lock").gameObject.SetActive(!isOwned(skinArray[i]));
            itemArray[i].transform.Find("InUse").gameObject.SetActive(skinArray[i].id == User.Manage.UseSkin);
        }
    }

    private bool isOwned(SkinData data)
    {
        return Array.IndexOf(User.Manage.UserSkinArray, data.id) >= 0;
    }

    /// <summary>
    /// 选择皮肤
    /// </summary>
    private void btnCallBack_Skin(SkinData data)
    {
        SoundManager.Manage.playEffectById(1001);
        if (isOwned(data))
        {
            User.Manage.UseSkin = data.id;
        }
        else if (User.Manage.Gem >= data.price)
        {
            GemManage.Instance.onGemChange(-data.price);
            User.Manage.addSkin(data.id);
            GA_Ctrl.click_SkinBuy(data.id + string.Empty, true);
        }
        upDateItems();
    }

    /// <summary>
    /// 返回
    /// </summary>
    public void btnCallBack_Back()
    {
        SoundManager.Manage.playEffectById(1001);
        WindowManage.Manage.onReturnToThePreviousLayer();
        gameObject.SetActive(false);
    }
}
