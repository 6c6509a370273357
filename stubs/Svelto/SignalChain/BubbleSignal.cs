// Small replacement for Svelto's SignalChain.BubbleSignal: sends a message up the hierarchy to the nearest transform holding a T.
using UnityEngine;

namespace Svelto.SignalChain
{
    public class BubbleSignal<T>
    {
        readonly Transform _node;

        public BubbleSignal(Transform node)
        {
            _node = node;
        }

        public void TargetedDispatch<M>(M message)
        {
            for (Transform node = _node; node != null; node = node.parent)
            {
                if (node.GetComponent<T>() != null)
                {
                    new SignalChain(node).Send(message);
                    return;
                }
            }
        }
    }
}
