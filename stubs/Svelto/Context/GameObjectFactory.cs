// Small replacement for Svelto's Context.GameObjectFactory: builds an instance of a prefab of the build by its name.
using Svelto.Factories;
using UnityEngine;

namespace Svelto.Context
{
    public class GameObjectFactory : IGameObjectFactory
    {
        public GameObject Build(string prefabName)
        {
            return Resources.InstantiatePrefab(prefabName);
        }
    }
}
