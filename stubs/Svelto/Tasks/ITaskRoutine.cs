// Small replacement for Svelto's Tasks.ITaskRoutine: a reusable routine that the task runner steps once a frame.
using System;
using System.Collections;

namespace Svelto.Tasks
{
    public interface ITaskRoutine
    {
        ITaskRoutine SetEnumeratorProvider(Func<IEnumerator> provider);

        ITaskRoutine Start();

        ITaskRoutine Start(IEnumerator task, bool isSimple);

        void Stop();
    }
}
