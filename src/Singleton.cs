using UnityEngine;

/// <summary>
/// One shared instance per type: the one in the scene, else a new GameObject that holds it.
/// </summary>
public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
    public static T instance;

    public static T Ins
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

    public static T Instance => Ins;

    protected virtual void Awake()
    {
        instance = this as T;
    }
}
