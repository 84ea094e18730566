/*
 * Gives each manager subclass T one lazily created instance, added as a component to a shared
 * GameObject named AllManage, which is created and kept across scene loads if absent; each closed
 * type T has its own static field.
 */
using UnityEngine;

/// <summary>
/// 管理类基类
/// </summary>
public abstract class BaseManage<T> : MonoBehaviour where T : BaseManage<T>
{
    protected BaseManage()
    {
    }


    static T _manage;
    /// <summary>
    /// 返回管理器对象
    /// </summary>
    public static T Manage
    {
        get
        {
            if (_manage == null)
            {
                GameObject manageParent = GameObject.Find("AllManage");

                if (manageParent == null)
                {
                    manageParent = new GameObject();
                    manageParent.name = "AllManage";
                    DontDestroyOnLoad(manageParent);
                }

                _manage = manageParent.AddComponent<T>();//添加  管理器组件
            }

            return _manage;
        }
    }

    /// <summary>
    /// 释放
    /// </summary>
    void OnDestroy()
    {
        // Clearing the field lets the next Manage call add a new component.
        _manage = null;
    }

}
