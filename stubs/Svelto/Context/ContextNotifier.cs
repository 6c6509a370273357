// Small replacement for Svelto's Context.ContextNotifier: holds listeners weakly and notifies each of them once.
using System.Collections.Generic;

namespace Svelto.Context
{
    public class ContextNotifier : IContextNotifer
    {
        readonly List<WeakReference<IWaitForFrameworkInitialization>> _toInitialize = new List<WeakReference<IWaitForFrameworkInitialization>>();
        readonly List<WeakReference<IWaitForFrameworkDestruction>> _toDestroy = new List<WeakReference<IWaitForFrameworkDestruction>>();

        public void AddFrameworkInitializationListener(IWaitForFrameworkInitialization listener)
        {
            _toInitialize.Add(new WeakReference<IWaitForFrameworkInitialization>(listener));
        }

        public void AddFrameworkDestructionListener(IWaitForFrameworkDestruction listener)
        {
            _toDestroy.Add(new WeakReference<IWaitForFrameworkDestruction>(listener));
        }

        // Listeners added while notifying are notified in the same pass.
        public void NotifyFrameworkInitialized()
        {
            for (int i = 0; i < _toInitialize.Count; i++)
            {
                _toInitialize[i].Target?.OnFrameworkInitialized();
            }
            _toInitialize.Clear();
        }

        public void NotifyFrameworkDeinitialized()
        {
            for (int i = 0; i < _toDestroy.Count; i++)
            {
                _toDestroy[i].Target?.OnFrameworkDestroyed();
            }
            _toDestroy.Clear();
        }
    }
}
