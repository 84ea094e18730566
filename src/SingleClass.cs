/*
 * Exposes the last awakened instance of each subclass T through Interface; destroying any instance
 * of T clears it.
 */
using UnityEngine;


public abstract class SingleClass<T> : MonoBehaviour where T : SingleClass<T>
{
    protected SingleClass() { }

    private static T _interface;
    public static T Interface
    {
        get
        {
            return _interface;
        }
    }

    protected void Awake()
    {
        _interface = this as T;
    }

    protected void OnDestroy()
    {
        _interface = null;
    }
}
