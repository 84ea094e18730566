/*
 * Keeps one combined callback per EventKey: listeners are chained onto it, removed together per
 * key, and all invoked with one argument when the key is raised.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// /事件管理类
/// </summary>
public class EventManage : BaseManage<EventManage>
{
    Dictionary<EventKey, Action<object>> eventDictionary;

    public EventManage() { }

    /// <summary>
    /// Awake runs inside the AddComponent in BaseManage.Manage when the host object is active, so
    /// the dictionary exists before Manage returns.
    /// </summary>
    public void Awake()
    {
        eventDictionary = new Dictionary<EventKey, Action<object>>();
    }

    /// <summary>
    /// 添加事件监听
    /// </summary>
    /// <param name="key"></param>
    /// <param name="action"></param>
    public void AddEventListener(EventKey key, Action<object> action)
    {

        if (eventDictionary.ContainsKey(key))
        {
            // Adding the same delegate twice makes it run twice per raise.
            eventDictionary[key] += action;
        }
        else
        {
            eventDictionary.Add(key, action);

        }
    }

    /// <summary>
    /// 清空指定回调
    /// </summary>
    /// <param name="key"></param>
    public void clearEventListener(EventKey key)
    {
        if (eventDictionary.ContainsKey(key))
        {
            eventDictionary[key] = null;
            eventDictionary.Remove(key);
        }
    }


    /// <summary>
    /// 触发执行
    /// </summary>
    /// <param name="key"></param>
    /// <param name="obj"></param>
    public void InvokeEvent(EventKey key, object obj)
    {
        if (eventDictionary.ContainsKey(key))
        {
            // Listeners run in the order they were added; an exception in one skips the rest.
            eventDictionary[key](obj);
        }
    }
}
