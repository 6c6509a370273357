// Stand-in for the Unity engine's player loop: the lifecycle messages, the frame order, the physics step and coroutines, driven by the host.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class EngineLoop
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<MonoBehaviour> _behaviours = new List<MonoBehaviour>();
        static readonly List<Coroutine> _coroutines = new List<Coroutine>();
        static readonly List<Object> _toDestroy = new List<Object>();
        static readonly Dictionary<(Type, string), MethodInfo> _messages = new Dictionary<(Type, string), MethodInfo>();
        static int _loading;

        // Tasks that run once a frame after Update, beside the coroutines (the frameworks' schedulers).
        internal static readonly List<Action> frameTasks = new List<Action>();

        // Objects created inside a load wake up together when it ends, after their fields are set.
        internal static void Load(Action build)
        {
            _loading++;
            try
            {
                build();
            }
            finally
            {
                _loading--;
            }
            if (_loading == 0)
            {
                foreach (MonoBehaviour behaviour in _behaviours.ToArray())
                {
                    Wake(behaviour);
                }
            }
        }

        internal static void Added(Component component)
        {
            if (component is MonoBehaviour behaviour)
            {
                _behaviours.Add(behaviour);
                if (_loading == 0)
                {
                    Wake(behaviour);
                }
            }
        }

        static void Wake(MonoBehaviour behaviour)
        {
            if (behaviour.destroyed || !behaviour.gameObject.activeInHierarchy)
            {
                return;
            }
            if (!behaviour.awoken)
            {
                behaviour.awoken = true;
                Call(behaviour, "Awake");
            }
            if (behaviour.enabled && !behaviour.enableCalled && !behaviour.destroyed)
            {
                behaviour.enableCalled = true;
                Call(behaviour, "OnEnable");
            }
        }

        static void Sleep(MonoBehaviour behaviour)
        {
            if (behaviour.enableCalled)
            {
                behaviour.enableCalled = false;
                Call(behaviour, "OnDisable");
            }
        }

        internal static void EnabledChanged(Behaviour behaviour)
        {
            if (behaviour is MonoBehaviour mono && mono.awoken && _loading == 0)
            {
                if (mono.isActiveAndEnabled)
                {
                    Wake(mono);
                }
                else
                {
                    Sleep(mono);
                }
            }
        }

        internal static void ActiveChanged(GameObject go)
        {
            if (_loading > 0)
            {
                return;
            }
            foreach (MonoBehaviour behaviour in go.GetComponentsInChildren<MonoBehaviour>(true))
            {
                if (behaviour.isActiveAndEnabled)
                {
                    Wake(behaviour);
                }
                else
                {
                    Sleep(behaviour);
                    if (!behaviour.gameObject.activeInHierarchy)
                    {
                        StopCoroutines(behaviour, null);
                    }
                }
            }
        }

        internal static object Call(MonoBehaviour behaviour, string message, object argument = null)
        {
            Type type = behaviour.GetType();
            MethodInfo method;
            if (!_messages.TryGetValue((type, message), out method))
            {
                for (Type t = type; method == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                {
                    foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (m.Name == message && m.GetParameters().Length <= 1)
                        {
                            method = m;
                            break;
                        }
                    }
                }
                _messages[(type, message)] = method;
            }
            if (method == null)
            {
                return null;
            }
            object result;
            try
            {
                result = method.Invoke(behaviour, method.GetParameters().Length == 0 ? null : new[] { argument });
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
                return null;
            }
            if (result is IEnumerator routine && message != "OnDisable" && message != "OnDestroy")
            {
                behaviour.StartCoroutine(routine);
            }
            return result;
        }

        internal static void Frame()
        {
            Time.Advance();
            foreach (MonoBehaviour behaviour in Live())
            {
                if (!behaviour.started && behaviour.isActiveAndEnabled)
                {
                    behaviour.started = true;
                    Call(behaviour, "Start");
                }
            }
            Each("FixedUpdate");
            foreach (GameObject go in objects.ToArray())
            {
                foreach (Rigidbody body in go.GetComponents<Rigidbody>())
                {
                    body.Step(Time.fixedDeltaTime);
                }
            }
            Resume(typeof(WaitForFixedUpdate));
            Each("Update");
            Resume(null);
            foreach (Action task in frameTasks.ToArray())
            {
                task();
            }
            Each("LateUpdate");
            GUI.labels.Clear();
            Each("OnGUI");
            Each("OnDrawGizmos");
            Resume(typeof(WaitForEndOfFrame));
            Input.EndFrame();
            FlushDestroyed();
        }

        static List<MonoBehaviour> Live()
        {
            return _behaviours.FindAll(b => !b.destroyed && b.awoken);
        }

        static void Each(string message)
        {
            foreach (MonoBehaviour behaviour in Live())
            {
                if (behaviour.started && behaviour.isActiveAndEnabled && !behaviour.destroyed)
                {
                    Call(behaviour, message);
                }
            }
        }

        internal static void Start(Coroutine coroutine)
        {
            _coroutines.Add(coroutine);
            Step(coroutine);
        }

        internal static void StopCoroutines(MonoBehaviour owner, IEnumerator routine)
        {
            foreach (Coroutine c in _coroutines)
            {
                if (c.owner == owner && (routine == null || c.routine == routine))
                {
                    c.finished = true;
                }
            }
        }

        // Resumes each coroutine waiting on the given kind of yield; null stands for the ones resumed after Update.
        static void Resume(Type waitKind)
        {
            foreach (Coroutine c in _coroutines.ToArray())
            {
                if (c.finished || c.owner.destroyed)
                {
                    c.finished = true;
                    continue;
                }
                object wait = c.waitingFor;
                bool due;
                if (wait is Coroutine inner)
                {
                    due = waitKind == null && inner.finished;
                }
                else if (wait is WaitForFixedUpdate || wait is WaitForEndOfFrame)
                {
                    due = wait.GetType() == waitKind;
                }
                else
                {
                    due = waitKind == null && (!(wait is WaitForSeconds) || Time.time >= c.resumeAt);
                }
                if (due)
                {
                    Step(c);
                }
            }
            _coroutines.RemoveAll(c => c.finished);
        }

        static void Step(Coroutine c)
        {
            bool more;
            try
            {
                more = c.routine.MoveNext();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
                more = false;
            }
            if (!more)
            {
                c.finished = true;
                return;
            }
            object wait = c.routine.Current;
            if (wait is IEnumerator nested)
            {
                wait = c.owner.StartCoroutine(nested);
            }
            c.waitingFor = wait;
            if (wait is WaitForSeconds seconds)
            {
                c.resumeAt = Time.time + seconds.seconds;
            }
        }

        internal static void QueueDestroy(Object obj)
        {
            if (!_toDestroy.Contains(obj))
            {
                _toDestroy.Add(obj);
            }
        }

        static void FlushDestroyed()
        {
            while (_toDestroy.Count > 0)
            {
                Object obj = _toDestroy[0];
                _toDestroy.RemoveAt(0);
                DestroyNow(obj);
            }
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj.destroyed)
            {
                return;
            }
            if (obj is GameObject go)
            {
                for (int i = go.transform.childCount - 1; i >= 0; i--)
                {
                    DestroyNow(go.transform.GetChild(i).gameObject);
                }
                foreach (Component component in go.components.ToArray())
                {
                    DestroyNow(component);
                }
                go.transform.SetParent(null, false);
                go.destroyed = true;
                objects.Remove(go);
            }
            else if (obj is MonoBehaviour behaviour)
            {
                Sleep(behaviour);
                if (behaviour.awoken)
                {
                    Call(behaviour, "OnDestroy");
                }
                behaviour.destroyed = true;
                _behaviours.Remove(behaviour);
                StopCoroutines(behaviour, null);
                behaviour.gameObject.components.Remove(behaviour);
            }
            else if (obj is Component component && !(obj is Transform))
            {
                component.destroyed = true;
                component.gameObject.components.Remove(component);
            }
            else
            {
                obj.destroyed = true;
            }
        }

        // Ends the scene: every object not kept on load is destroyed, as on quitting or loading another scene.
        internal static void Unload(bool all)
        {
            foreach (GameObject go in objects.ToArray())
            {
                if (go.transform.parent == null && (all || !go.keptOnLoad))
                {
                    DestroyNow(go);
                }
            }
        }
    }
}
