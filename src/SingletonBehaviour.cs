using UnityEngine;

/// <summary>
/// Base class for singleton MonoBehaviours of type T.
/// Ensure that any class inheriting from Singleton
/// implements a protected constructor or else multiple instances can be created.
/// </summary>
public class SingletonBehaviour : MonoBehaviour { }
