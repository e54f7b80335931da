/*
 * Gives each closed generic type one shared instance held in a static field, so MonoSingleton<A>
 * and MonoSingleton<B> keep separate instances. Singleton builds a plain object with new T() when
 * the type initializes. The MonoBehaviour variants differ only in what the getter does when the
 * field is empty: search the scene and then create a persistent object, create an unnamed object,
 * search only, or call Activator.
 */
using System;
using UnityEngine;


namespace FL
{
    public class Singleton<T> where T :new()
    {
        protected Singleton()
        {
            return;
        }
        private static T instance = new T ();
        public static T Instance //属性
        {
            get
            {
                return instance;
            }
        }

    }
    public class MonoSingleton<T> : MonoBehaviour where T : MonoSingleton<T>{
        private static T sInstance;

        public static T Instance
        {
            get
            {
                // Unity's overloaded == treats a destroyed component as null, so the getter
                // searches and recreates it after a destroy.
                if (sInstance == null)
                {
                    sInstance = GameObject.FindObjectOfType<T>();
                    if (sInstance == null)
                    {
                        GameObject singleton = new GameObject(typeof(T).Name);
                        sInstance = singleton.AddComponent<T>();
                        // Only a newly created object is kept across scene loads; an instance
                        // found in the scene is left as it is.
                        DontDestroyOnLoad(singleton);
                    }

                }
                return sInstance;
            }
        }
    }

    public class CustomSingleton<T> : MonoBehaviour where T : CustomSingleton<T>
    {
        private static T sInstance;

        public static T Instance
        {
            get
            {
                if (sInstance == null)
                {
                    // No scene search is made, and the new object is unnamed and is not kept
                    // across scene loads.
                    GameObject singleton = new GameObject();
                    sInstance = singleton.AddComponent<T>();
                }
                return sInstance;
            }
        }
    }

    public class PrefabSingleton<T> : MonoBehaviour where T : PrefabSingleton<T>
    {
        private static T sInstance;

        public static T Instance
        {
            get
            {
                if (sInstance == null)
                {
                    sInstance = GameObject.FindObjectOfType<T>();
                }
                // When the scene holds no active T, the getter logs and returns null; nothing is
                // created.
                if (!sInstance)
                {
                    Debug.LogError("No Instance");
                }
                return sInstance;
            }
        }
    }


    public class ActivatorSingleton<T> : MonoBehaviour where T :ActivatorSingleton<T>
    {
        private static T sInstance;

        public static T Instance
        {
            get
            {
                // The cast to object bypasses Unity's overloaded equality, so only a real null
                // reference leads to creation.
                if ((object)sInstance == null)
                {
                    sInstance =System.Activator.CreateInstance<T>();
                }
                return sInstance;
            }
        }

    }
}
