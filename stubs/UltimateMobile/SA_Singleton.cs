// Stand-in for Stan's Assets SA_Singleton<T> (Ultimate Mobile / iOS Native): a MonoBehaviour singleton
// whose GameObject is made on first access and kept across scene loads.
using UnityEngine;

public abstract class SA_Singleton<T> : MonoBehaviour where T : MonoBehaviour {
    private static T _instance;

    public static T instance {
        get {
            if (_instance == null) {
                GameObject go = new GameObject(typeof(T).Name);
                DontDestroyOnLoad(go);
                _instance = go.AddComponent<T>();
            }
            return _instance;
        }
    }

    public static T Instance {
        get { return instance; }
    }
}
