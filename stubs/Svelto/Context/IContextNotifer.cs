// Small replacement for Svelto's Context.IContextNotifer: collects framework listeners and tells them when the context starts and ends.
namespace Svelto.Context
{
    public interface IContextNotifer
    {
        void AddFrameworkInitializationListener(IWaitForFrameworkInitialization listener);

        void AddFrameworkDestructionListener(IWaitForFrameworkDestruction listener);

        void NotifyFrameworkInitialized();

        void NotifyFrameworkDeinitialized();
    }
}
