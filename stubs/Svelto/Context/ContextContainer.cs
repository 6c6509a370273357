// Small replacement for Svelto's Context.ContextContainer: a container that hands the objects it creates to the context notifier.
using Svelto.IoC;

namespace Svelto.Context
{
    public class ContextContainer : Container
    {
        readonly IContextNotifer _notifier;

        public ContextContainer(IContextNotifer notifier)
        {
            _notifier = notifier;
        }

        protected override void OnInstanceGenerated(object instance)
        {
            if (instance is IWaitForFrameworkInitialization initialization)
            {
                _notifier.AddFrameworkInitializationListener(initialization);
            }
            if (instance is IWaitForFrameworkDestruction destruction)
            {
                _notifier.AddFrameworkDestructionListener(destruction);
            }
        }
    }
}
