/*
 * Provides the single hidden GameObject that Singleton adds missing instances to. It is created on
 * first access, hidden from the hierarchy and kept across scene loads.
 */
using System;
using UnityEngine;

internal static class SingletonExtensions
{
    /// <summary>
    /// Gameobject that all singleton MonoBehaviours
    /// are added as components. Use hideFlags to
    /// ensure that this object doesn't appear in
    /// the scene tree.
    /// </summary>
    private static GameObject mSingletonContainer;

    internal static GameObject SingletonContainer
    {
        get
        {
            // The lock keeps two threads from both creating a container, and the null check uses
            // Unity's test, so a destroyed container is created again.
            lock (mSingletonContainerAccessLock)
            {
                // Create singleton container if it doesn't yet exist.
                if (mSingletonContainer == null)
                {
                    mSingletonContainer = new GameObject("Singleton Container");
                    mSingletonContainer.hideFlags = HideFlags.HideInHierarchy;
                    GameObject.DontDestroyOnLoad(mSingletonContainer);
                }
            }
            return mSingletonContainer;
        }
    }

    private static System.Object mSingletonContainerAccessLock = new System.Object();
}
