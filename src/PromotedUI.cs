/*
 * Level-passed banner: showPromoted sets the text and stores the level and a callback, and
 * onAnimtionEnd hands that level to the callback.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

public class PromotedUI : GameWindow
{
    [Tooltip("通关文本")]
    [SerializeField]
    private Text promotedText;

    Action<int> actionCallBack;

    private int level;

    public void showPromoted(int level, Action<int> callBack)
    {
        promotedText.text = string.Format("Level {0:D}  Pass",level);
        this.level = level;
        actionCallBack = callBack;
        gameObject.SetActive(true);
    }

    public void onAnimtionEnd()
    {
        // Without a callback, the banner is not hidden by this method.
        if(actionCallBack!=null)
        {
            actionCallBack(level);
            gameObject.SetActive(false);
        }
    }
}
