/*
 * Keeps one static instance per type T, set by the first Awake. A later instance logs an error but
 * stays and does not replace it. OnDestroy clears the instance only when the current one is
 * destroyed. Subclasses that override Awake must call base.Awake.
 */
using UnityEngine;

public class Singleton <T> : MonoBehaviour where T : Singleton<T> {
    private static T instance;

    public static T Instance
    {
        get
        {
            return instance;
        }
    }

    public static bool IsInitialized
    {
        get
        {
            return instance != null;
        }
    }

    protected virtual void Awake()
    {
        if(instance != null)
        {
            Debug.LogError("[Singleton] Trying to instantiate a second instance of a singleton class");
        }
        else
        {
            instance = (T)this;
        }
    }

    protected virtual void OnDestroy()
    {
        if(instance == this)
        {
            instance = null;
        }
    }
}
