/*
 * Holds one single-argument callback: SetCallback replaces any earlier one, and Notify calls it,
 * throwing if none was set.
 */
using System;
using UnityEngine;

abstract class SingleArgumentHandlerBase<T0> : NakedSignalBase
{
    Action<T0> callback;

    public void SetCallback(Action<T0> a)
    {
        callback = a;
    }

    protected void Notify(T0 a)
    {
        callback(a);
    }
}
