// Small replacement for Svelto's ES.Legacy.EnginesRoot: hands each added component to the engines that accept one of its interfaces, and takes a removed one from them.
using System;
using System.Collections.Generic;

namespace Svelto.ES.Legacy
{
    public class EnginesRoot
    {
        readonly Dictionary<Type, List<IComponentEngine>> _engines = new Dictionary<Type, List<IComponentEngine>>();

        // An engine that takes no components has nothing to be handed.
        public void AddEngine(IEngine engine)
        {
            var accepting = engine as IComponentEngine;
            if (accepting == null)
            {
                return;
            }
            foreach (Type type in accepting.AcceptedComponents())
            {
                List<IComponentEngine> engines;
                if (!_engines.TryGetValue(type, out engines))
                {
                    engines = new List<IComponentEngine>();
                    _engines.Add(type, engines);
                }
                engines.Add(accepting);
            }
        }

        // Only the engines added so far receive the component.
        public void AddComponent(IComponent component)
        {
            foreach (IComponentEngine engine in EnginesOf(component))
            {
                engine.Add(component);
            }
        }

        public void RemoveComponent(IComponent component)
        {
            foreach (IComponentEngine engine in EnginesOf(component))
            {
                engine.Remove(component);
            }
        }

        IEnumerable<IComponentEngine> EnginesOf(IComponent component)
        {
            foreach (Type type in component.GetType().GetInterfaces())
            {
                List<IComponentEngine> engines;
                if (_engines.TryGetValue(type, out engines))
                {
                    foreach (IComponentEngine engine in engines)
                    {
                        yield return engine;
                    }
                }
            }
        }
    }
}
