// Small replacement for Svelto's SignalChain.SignalChain: sends a message to the chain listeners on one transform.
using UnityEngine;

namespace Svelto.SignalChain
{
    public struct SignalChain
    {
        readonly Transform _root;

        public SignalChain(Transform root)
        {
            _root = root;
        }

        public void Send<T>(T message)
        {
            foreach (IChainListener listener in _root.GetComponents<IChainListener>())
            {
                listener.Listen(message);
            }
        }
    }
}
