/*
 * Collects drawing callbacks and runs them in Unity's gizmo pass: those given to Enqueue run on
 * every pass, while those given to EnqueueInstant run on the next pass only and are then dropped.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class DrawGizmoBehaviour : MonoBehaviour
{
    #region Internal

    List<Action> actions;
    List<Action> actionsInstant;


    #endregion

    public DrawGizmoBehaviour()
    {
    }

    #region API

    public void Enqueue(Action a)
    {
        actions.Add(a);
    }

    public void EnqueueInstant(Action a)
    {
        actionsInstant.Add(a);
    }

    #endregion



    #region Unity API

    private void Awake()
    {
        // Both lists are created here, so Awake has to run before Enqueue or EnqueueInstant is
        // called.
        actions = new List<Action>();
        actionsInstant = new List<Action>();
    }

    void OnDrawGizmos()
    {
        foreach (var a in actions)
        {
            a();
        }

        foreach (var a in actionsInstant)
        {
            a();
        }

        // Only the one-shot list is emptied; persistent actions stay queued for every later pass.
        actionsInstant.Clear();
    }

    #endregion
}
