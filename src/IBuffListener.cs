/*
 * Lets callers register and unregister callbacks that take an int and a bool.
 */
using System;

interface IBuffListener
{
    void AddListener(Action<int, bool> listener);
    void RemoveListener(Action<int, bool> listener);
}
