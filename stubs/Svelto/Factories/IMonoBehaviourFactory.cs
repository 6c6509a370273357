// Stand-in for Svelto's Factories.IMonoBehaviourFactory: the context's factory of MonoBehaviours, bound and passed on by composition roots.
namespace Svelto.Factories
{
    public interface IMonoBehaviourFactory
    {
    }
}
