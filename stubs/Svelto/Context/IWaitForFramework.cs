// Small replacement for Svelto's Context.IWaitForFrameworkInitialization and IWaitForFrameworkDestruction: objects told when the context is ready or torn down.
namespace Svelto.Context
{
    public interface IWaitForFrameworkInitialization
    {
        void OnFrameworkInitialized();
    }

    public interface IWaitForFrameworkDestruction
    {
        void OnFrameworkDestroyed();
    }
}
