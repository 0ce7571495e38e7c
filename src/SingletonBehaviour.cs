using UnityEngine;

/// <summary>
/// Base for the one-per-scene managers. Instance finds the object when first asked, and again once
/// the one found has been destroyed, so it also serves from another object's Awake.
/// </summary>
public class SingletonBehaviour<T> : MonoBehaviour where T : MonoBehaviour
{
    private static T instance;

    public static T Instance
    {
        get
        {
            if (!instance)
            {
                instance = FindObjectOfType(typeof(T)) as T;
            }
            return instance;
        }
    }
}
