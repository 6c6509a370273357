// Small replacement for Svelto's Observer.Observable: an event that observers subscribe to and its owner dispatches.
using System;

namespace Svelto.Observer
{
    public class Observable
    {
        public event Action Notify;

        public void Dispatch()
        {
            Notify?.Invoke();
        }
    }
}
