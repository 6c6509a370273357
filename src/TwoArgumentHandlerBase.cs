/*
 * Holds one two-argument callback: SetCallback replaces any earlier one, and Notify calls it,
 * throwing if none was set.
 */
using System;
using UnityEngine;

abstract class TwoArgumentHandlerBase<T0, T1> : NakedSignalBase
{
    Action<T0, T1> callback;

    public void SetCallback(Action<T0, T1> a)
    {
        callback = a;
    }

    protected void Notify(T0 a, T1 b)
    {
        callback(a, b);
    }
}
