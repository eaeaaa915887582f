/*
 * Gives each subclass one static Instance, set by the first Awake; later copies only log an error
 * and stay alive, and Instance clears only when the registered object is destroyed.
 */
using UnityEngine;

public class Singleton<T> : MonoBehaviour where T : Singleton<T>
{
    private static T instance;
    public static T Instance { get { return instance; } }

    public static bool IsInitialized { get { return instance != null; } }

    protected virtual void Awake() {
        if (instance != null)
        {
            Debug.LogError("[Singleton] Trying to instantiate a second instance of a singleton class");
        }
        else {
            instance = (T)this;
        }
    }

    // Because of Unity execution order...
    protected virtual void OnDestroy() {
        if (instance == this)
        {
            instance = null;
        }
    }
}
