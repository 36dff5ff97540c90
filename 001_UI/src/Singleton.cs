/*
 * Lazily finds the scene's object of type T with FindObjectOfType and caches it; while none
 * exists, each Instance or IsCreated read searches the scene again.
 */
using UnityEngine;

public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
    private static T _instance = default(T);
    public static T Instance
    {
        get
        {
            if (_instance == null)
            { 
                _instance = (T)FindObjectOfType(typeof(T));       
            }
            return _instance;
        }
    }
    
    public static bool IsCreated
    {
        get { return Instance != null;  }
    }
}
