using System;
using UnityEngine;
using Svelto.DataStructures;

/// <summary>
/// Runs actions that other threads queued, on the Unity main thread, once per frame.
/// </summary>
public class MainThreadBehaviour : MonoBehaviour
{
    //This class is used as a bridge between the List Queue and Unity (that seems to not handle access from a user code thread, like Queue)
    //This class will be instantiated by the MainThreadCaller

    private ThreadSafeQueue<Action> _queue;

    private ThreadSafeQueue<Action> GetQueue()
    {
        return _queue;
    }

    public ThreadSafeQueue<Action> queue
    {
        set { _queue = value; }
    }

    void ExecuteAll()
    {
        // Skips DequeueAll when nothing is queued.
        if (GetQueue().Count > 0)
        {
            var list = GetQueue().DequeueAll();
            foreach (var action in list)
            {
                // Actions run in the order DequeueAll returns them.
                action();
            }
        }
    }

    void Update()
    {
        ExecuteAll();
    }

    void OnDisable()
    {
        //When the client closes the application use the Disabled state to execute any remaining action.
        ExecuteAll();
    }
}
