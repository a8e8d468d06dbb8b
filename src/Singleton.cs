using UnityEngine;

/// <summary>
/// Gives the scene's one object of type T, adding it to a new object when the scene has none.
/// </summary>
public class Singleton<T> : MonoBehaviour where T : MonoBehaviour {
    private static T m_Instance;

    public static T Instance{
        get{
            if(m_Instance == null){
                m_Instance = FindObjectOfType<T>();
            }
            if(m_Instance == null){
                m_Instance = new GameObject(typeof(T).Name).AddComponent<T>();
            }
            return m_Instance;
        }
    }
}
