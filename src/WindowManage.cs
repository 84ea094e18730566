/*
 * Caches one window component per WindowID, loading its prefab from Resources at GameWindow/ plus
 * the id on first request. It also keeps a stack of back actions that undo one screen layer each.
 * A single instance is made lazily through Manage.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// /窗口管理类
/// </summary>
public class WindowManage
{

    Stack<Action> previousLayerStack;//前一层界面栈

    Dictionary<WindowID, GameWindow> windowDic;

    WindowManage()
    {
        windowDic = new Dictionary<WindowID, GameWindow>();
        previousLayerStack = new Stack<Action>();
    }

    /// <summary>
    /// 添加回退层
    /// </summary>
    /// <param name="actionCallBack"></param>
    public void addPreviousLayer(Action actionCallBack)
    {
        this.previousLayerStack.Push(actionCallBack);
    }

    /// <summary>
    /// 返回前一层界面
    /// </summary>
    public void onReturnToThePreviousLayer()
    {
        // Going back with nothing stacked does nothing; each action runs once and is dropped.
        if (previousLayerStack.Count > 0)
        {
            Action actionCallBack = previousLayerStack.Pop();
            actionCallBack();
        }
    }


    public void clearPreviousLayer()
    {
        previousLayerStack.Clear();
    }

    Transform _wparent;
    Transform wParent
    {
        get
        {
            // Unity's null check also re-finds the parent after the cached one was destroyed.
            if (_wparent == null)
            {

                _wparent = GameObject.Find("MainCanvas/Window").transform;
            }
            return _wparent;
        }
    }


    static WindowManage _manage;

    public static WindowManage Manage
    {
        get
        {
            if (_manage == null)
            {
                _manage = new WindowManage();
            }
            return _manage;
        }
    }



    /// <summary>
    /// The callback gets the cached window, or a new inactive one after its init; showing it is
    /// left to the caller.
    /// </summary>
    public void createWindow<T>(WindowID gwid, Action<T> callBack) where T : GameWindow
    {
        if (windowDic.ContainsKey(gwid))
        {
            callBack((T)windowDic[gwid]);
        }
        else
        {
            // Reserves the id before loading, so a nested call for the same id during init does
            // not Add it twice. That nested call receives the window before its init ends.
            this.windowDic.Add(gwid, null);
            string url = "GameWindow/" + gwid;
            GameObject windowObj = Resources.Load<GameObject>(url);

            windowObj = GameObject.Instantiate(windowObj);

            windowObj.SetActive(false);
            GameWindow window = windowObj.GetComponent<T>();
            windowDic[gwid] = window;
            window.init();
            // Parenting with false keeps the prefab's local layout values under MainCanvas/Window.
            windowDic[gwid].transform.SetParent(this.wParent, false);
            callBack((T)windowDic[gwid]);
        }

        // A sibling index past the end places the window last, so it is drawn above its siblings.
        windowDic[gwid].transform.SetSiblingIndex(wParent.childCount);
    }




}
