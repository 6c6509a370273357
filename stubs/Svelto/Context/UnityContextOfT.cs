// Small replacement for Svelto's UnityContext<T>: the scene MonoBehaviour that creates composition root T and reports its start and end.
using System.Collections;
using Svelto.Context;
using UnityEngine;

public class UnityContext<T> : UnityContext where T : class, ICompositionRoot, new()
{
    T _root;

    void Awake()
    {
        _root = new T();
        _root.OnContextCreated(this);
    }

    // Initialised at the end of the first frame, once every Awake and Start has run.
    IEnumerator Start()
    {
        yield return new WaitForEndOfFrame();
        _root.OnContextInitialized();
    }

    void OnDestroy()
    {
        _root.OnContextDestroyed();
    }
}
