/*
 * A generic lazy singleton for MonoBehaviours. The first Instance access that finds no cached
 * object searches the loaded scenes for components of type T. It reuses one if found, or adds a
 * new one to the shared hidden container from SingletonExtensions. The cache and the lock are
 * static per closed generic type, so each T has its own.
 */
using UnityEngine;
using System;

public class Singleton<T> : SingletonBehaviour where T : MonoBehaviour
{
    /// <summary>
    /// Variable to hold instance of T.
    /// </summary>
    private static T mInstance;

    /// <summary>
    /// true if an instance of T has already been initialised.
    /// </summary>
    public static bool InstanceAcquired
    {
        // ReferenceEquals skips Unity's overloaded null check, so this stays true for a destroyed
        // instance, while the == test in Instance treats it as null and searches again.
        get { return !ReferenceEquals(mInstance, null); }
    }

    /// <summary>
    /// Singleton access instance.
    /// </summary>
    public static T Instance
    {
        get
        {
            if (mInstance == null)
            {
                //to prevent access to this instance from multiple threads simultaneously.
                lock (mInstanceAccessLock)
                {
                    //double check in case that  InstanceAcquired is now true but we are in a wait queue

                    if (mInstance == null)
                    {
                        //find all instances in scene
                        object[] instances = FindObjectsOfType(typeof(T));
                        // When nothing is found, T is added to the hidden container, which
                        // survives scene loads, so a created instance outlives the scene that
                        // asked for it.
                        if (instances.Length == 1)
                        {
                            //only one Instance found, that is what we are looking for
                            mInstance = (T)instances[0];
                        }
                        else if (instances.Length == 0)
                        {
                            //no Instances were found so we have to create one oursleves
                            mInstance = SingletonExtensions.SingletonContainer.AddComponent<T>();
                        }
                        else
                        {
                            //multiple Instances found. There should be just one (that is the point!)
                            mInstance = (T)instances[instances.Length - 1];

                            Debug.LogError(string.Format("Multiple instances of {0} in scene. Picking the last one."
                                , typeof(T).Name));
                        }
                    }
                }
            }
            return mInstance;
        }
    }

    /// <summary>
    /// For debug purpose, count instances in current scene. Should be only one at any time.
    /// </summary>
    public int CountInstances()
    {
        //find all instances in scene
        Singleton<T>[] instances = FindObjectsOfType<Singleton<T>>();

        // Counts components of type Singleton<T>, which can differ from the Instance search, which
        // looks for T.
        Log.df("Found {0} Instances of {1}", instances.Length.ToString(), GetType().Name);
        return instances.Length;
    }

    /// <summary>
    /// Object used for locking when accessing Instance.
    /// </summary>
    private static System.Object mInstanceAccessLock = new System.Object();
}
