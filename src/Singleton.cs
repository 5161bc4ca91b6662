/*
 * Gives each subclass a static Instance that finds a scene object of type T on first use and
 * caches it; with none present, it logs an error, returns null and searches again next time.
 */
using UnityEngine;

public class Singleton<T> : MonoBehaviour where T: MonoBehaviour
{
    protected static T instance;

    public static T Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType<T>();
                if (instance == null)
                {
                    Debug.LogError("An instance of " + typeof(T) +
                       " is needed in the scene, but there is none.");
                }
            }
            return instance;
        }
    }
    

}
