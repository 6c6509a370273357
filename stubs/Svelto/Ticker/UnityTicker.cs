// Small replacement for Svelto's Ticker.UnityTicker: a scene object that ticks its tickables in Update and FixedUpdate; one added twice is ticked once.
using System.Collections.Generic;
using UnityEngine;

namespace Svelto.Ticker
{
    public class UnityTicker : ITicker
    {
        readonly TickBehaviour _behaviour = new GameObject("Svelto.Ticker").AddComponent<TickBehaviour>();

        public void Add(ITickableBase tickable)
        {
            if (tickable is ITickable ticked && !_behaviour.ticked.Contains(ticked))
            {
                _behaviour.ticked.Add(ticked);
            }
            if (tickable is IPhysicallyTickable physical && !_behaviour.physical.Contains(physical))
            {
                _behaviour.physical.Add(physical);
            }
        }
    }

    sealed class TickBehaviour : MonoBehaviour
    {
        internal readonly List<ITickable> ticked = new List<ITickable>();
        internal readonly List<IPhysicallyTickable> physical = new List<IPhysicallyTickable>();

        void Update()
        {
            for (int i = 0; i < ticked.Count; i++)
            {
                ticked[i].Tick(Time.deltaTime);
            }
        }

        void FixedUpdate()
        {
            for (int i = 0; i < physical.Count; i++)
            {
                physical[i].PhysicsTick(Time.fixedDeltaTime);
            }
        }
    }
}
