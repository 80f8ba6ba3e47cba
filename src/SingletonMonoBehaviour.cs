/*
 * Keeps one component of T reachable through Instance: Awake records the first one to wake while
 * none is set, OnDestroy clears it, and Instance otherwise builds a kept object carrying a new T.
 */
using UnityEngine;

/// <summary>
/// MonoBehaviour 单例: 场景里已有的组件在 Awake 时登记, 没有时创建一个跨场景保留的对象
/// </summary>
public class SingletonMonoBehaviour<T> : MonoBehaviour where T : MonoBehaviour
{
    private static T instance;

    public static T Instance
    {
        get
        {
            if (instance == null)
            {
                GameObject go = new GameObject(typeof(T).Name);
                DontDestroyOnLoad(go);
                instance = go.AddComponent<T>();
            }
            return instance;
        }
    }

    protected virtual void Awake()
    {
        if (instance == null)
        {
            instance = this as T;
        }
    }

    protected virtual void OnDestroy()
    {
        if (instance == this)
        {
            instance = null;
        }
    }
}
