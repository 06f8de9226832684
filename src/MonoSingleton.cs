/*
 * On first access to Instance, creates a GameObject named after T, adds a T component to it, and
 * returns that same component from then on.
 */
using UnityEngine;

public class MonoSingleton<T> : MonoBehaviour where T : MonoBehaviour
{
    private static T sInstance;
    
    public static T Instance
    {
        get
        {
            if (sInstance == null)
            {
                sInstance = new GameObject(typeof(T).ToString()).AddComponent<T>();
            }

            return sInstance;
        }
    }
}
