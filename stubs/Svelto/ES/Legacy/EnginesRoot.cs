// Small replacement for Svelto's ES.Legacy.EnginesRoot: hands each added component to the engines that accept one of its interfaces, and takes a removed one from them.
using System;
using System.Collections.Generic;

namespace Svelto.ES.Legacy
{
    public class EnginesRoot
    {
        readonly Dictionary<Type, List<IEngine>> _engines = new Dictionary<Type, List<IEngine>>();

        public void AddEngine(IEngine engine)
        {
            foreach (Type type in engine.AcceptedComponents())
            {
                List<IEngine> engines;
                if (!_engines.TryGetValue(type, out engines))
                {
                    engines = new List<IEngine>();
                    _engines.Add(type, engines);
                }
                engines.Add(engine);
            }
        }

        // Only the engines added so far receive the component.
        public void AddComponent(IComponent component)
        {
            foreach (IEngine engine in EnginesOf(component))
            {
                engine.Add(component);
            }
        }

        public void RemoveComponent(IComponent component)
        {
            foreach (IEngine engine in EnginesOf(component))
            {
                engine.Remove(component);
            }
        }

        IEnumerable<IEngine> EnginesOf(IComponent component)
        {
            foreach (Type type in component.GetType().GetInterfaces())
            {
                List<IEngine> engines;
                if (_engines.TryGetValue(type, out engines))
                {
                    foreach (IEngine engine in engines)
                    {
                        yield return engine;
                    }
                }
            }
        }
    }
}
