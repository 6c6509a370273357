// Small replacement for Svelto's ES.Legacy component engines: an engine that names the component types it accepts, and takes and lets go of those components.
using System;

namespace Svelto.ES.Legacy
{
    public interface IComponentEngine : IEngine
    {
        Type[] AcceptedComponents();

        void Add(IComponent component);

        void Remove(IComponent component);
    }
}
