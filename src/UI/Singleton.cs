using System;
using UnityEngine;

/// <summary>
/// A plain class with one instance, made on first use through T's private constructor.
/// </summary>
public class Singleton<T> where T : class
{
    static T instance;

    public static T Instance
    {
        get
        {
            if (instance == null)
            {
                instance = (T)Activator.CreateInstance(typeof(T), true);
            }
            return instance;
        }
    }

    protected Singleton()
    {
    }
}

/// <summary>
/// A component with one instance: the live one, else the one in the scene, else a new object named after T.
/// </summary>
public class MonoSingleton<T> : MonoBehaviour where T : MonoSingleton<T>
{
    static T instance;

    public static T Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType<T>();
                if (instance == null)
                {
                    instance = new GameObject(typeof(T).Name).AddComponent<T>();
                }
            }
            return instance;
        }
    }
}
