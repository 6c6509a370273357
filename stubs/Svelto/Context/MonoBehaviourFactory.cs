// Stand-in for Svelto's Context.MonoBehaviourFactory: the context's factory of MonoBehaviours, handed on by composition roots.
using Svelto.Factories;

namespace Svelto.Context
{
    public class MonoBehaviourFactory : IMonoBehaviourFactory
    {
    }
}
