// Small replacement for Svelto's Context.ICompositionRoot: the object a UnityContext creates and tells about its life.
namespace Svelto.Context
{
    public interface ICompositionRoot
    {
        void OnContextCreated(UnityContext contextHolder);

        void OnContextInitialized();

        void OnContextDestroyed();
    }
}
