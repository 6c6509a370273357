// Small replacement for Svelto's Tasks.TaskRoutine: runs one enumerator, its nested enumerators first, a step each frame.
using System;
using System.Collections;
using System.Collections.Generic;
using Svelto.Tasks.ExtraTasks;
using UnityEngine;

namespace Svelto.Tasks
{
    sealed class TaskRoutine : ITaskRoutine
    {
        readonly Stack<IEnumerator> _stack = new Stack<IEnumerator>();
        Func<IEnumerator> _provider;
        int _run;

        public ITaskRoutine SetEnumeratorProvider(Func<IEnumerator> provider)
        {
            _provider = provider;
            return this;
        }

        // Starting a routine that runs restarts it with a fresh enumerator from the provider.
        public ITaskRoutine Start()
        {
            _run++;
            _stack.Clear();
            _stack.Push(_provider());
            TaskRunner.Instance.Schedule(this);
            return this;
        }

        // isSimple says the routine yields no nested enumerators; every routine here may.
        public ITaskRoutine Start(IEnumerator task, bool isSimple)
        {
            _provider = () => task;
            return Start();
        }

        public void Stop()
        {
            _run++;
            _stack.Clear();
        }

        // Moves the routine on until it yields for the next frame; false once it has ended.
        internal bool Step()
        {
            int run = _run;
            while (_stack.Count > 0)
            {
                IEnumerator top = _stack.Peek();
                bool more;
                try
                {
                    more = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    _stack.Clear();
                    return false;
                }
                if (run != _run)
                {
                    return _stack.Count > 0;
                }
                if (!more)
                {
                    _stack.Pop();
                    continue;
                }
                object yielded = top.Current;
                if (yielded is WaitForSeconds wait)
                {
                    yielded = new WaitForSecondsEnumerator(wait.seconds);
                }
                if (yielded is IEnumerator nested)
                {
                    _stack.Push(nested);
                    continue;
                }
                return true;
            }
            return false;
        }
    }
}
