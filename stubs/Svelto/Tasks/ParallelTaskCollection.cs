// Small replacement for Svelto's Tasks.ParallelTaskCollection: executes its tasks together and completes when all are done.
using System;
using System.Collections;
using System.Collections.Generic;

namespace Svelto.Tasks
{
    public class ParallelTaskCollection
    {
        readonly List<IAbstractTask> _tasks = new List<IAbstractTask>();

        public event Action onComplete;

        public void Add(IAbstractTask task)
        {
            _tasks.Add(task);
        }

        public IEnumerator GetEnumerator()
        {
            foreach (IAbstractTask task in _tasks)
            {
                (task as ITask)?.Execute();
            }
            while (!_tasks.TrueForAll(task => task.isDone))
            {
                yield return null;
            }
            onComplete?.Invoke();
        }
    }
}
