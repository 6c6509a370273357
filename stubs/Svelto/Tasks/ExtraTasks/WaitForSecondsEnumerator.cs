// Small replacement for Svelto's Tasks.ExtraTasks.WaitForSecondsEnumerator: an enumerator that lasts the given game time.
using System.Collections;
using UnityEngine;

namespace Svelto.Tasks.ExtraTasks
{
    public sealed class WaitForSecondsEnumerator : IEnumerator
    {
        readonly float _seconds;
        bool _started;
        float _end;

        public WaitForSecondsEnumerator(float seconds)
        {
            _seconds = seconds;
        }

        public object Current
        {
            get { return null; }
        }

        public bool MoveNext()
        {
            if (!_started)
            {
                _started = true;
                _end = Time.time + _seconds;
            }
            return Time.time < _end;
        }

        public void Reset()
        {
            _started = false;
        }
    }
}
