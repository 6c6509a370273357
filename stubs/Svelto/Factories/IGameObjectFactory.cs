// Small replacement for Svelto's Factories.IGameObjectFactory: builds a GameObject from a prefab name.
using UnityEngine;

namespace Svelto.Factories
{
    public interface IGameObjectFactory
    {
        GameObject Build(string prefabName);
    }
}
