// Small replacement for Svelto's Context.ContextContainer: a container that hands the objects it creates to the context notifier and, if it has one, to the ticker.
using Svelto.IoC;
using Svelto.Ticker;

namespace Svelto.Context
{
    public class ContextContainer : Container
    {
        readonly IContextNotifer _notifier;
        readonly ITicker _ticker;

        public ContextContainer(IContextNotifer notifier)
        {
            _notifier = notifier;
        }

        public ContextContainer(IContextNotifer notifier, ITicker ticker) : this(notifier)
        {
            _ticker = ticker;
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
            if (_ticker != null && instance is ITickableBase tickable)
            {
                _ticker.Add(tickable);
            }
        }
    }
}
