// Stand-in for the Unity engine's Object: names, copies of objects (Instantiate), destruction (at the end of the frame) and the engine's null check.
using System;

namespace UnityEngine
{
    public class Object
    {
        static int _nextId;
        int _instanceId = ++_nextId;
        string _name;
        internal bool destroyed;

        public virtual string name
        {
            get { return _name; }
            set { _name = value; }
        }

        public int GetInstanceID()
        {
            return _instanceId;
        }

        // Copies a GameObject, or the GameObject of a component, with its components and children,
        // places the copy in the world and wakes its scripts; answers the copy of what was given.
        // Fields of the copied scripts that named objects inside the original name their copies.
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            GameObject source = original as GameObject ?? ((Component)(object)original).gameObject;
            var woken = new System.Collections.Generic.List<Component>();
            var copies = new System.Collections.Generic.Dictionary<Object, Object>();
            GameObject copy = Copy(source, source.name + "(Clone)", woken, copies);
            foreach (Component component in woken)
            {
                for (Type type = component.GetType(); type != typeof(MonoBehaviour) && type != null; type = type.BaseType)
                {
                    foreach (System.Reflection.FieldInfo field in type.GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly))
                    {
                        Object target;
                        if (typeof(Object).IsAssignableFrom(field.FieldType) && field.GetValue(component) is Object value && copies.TryGetValue(value, out target))
                        {
                            field.SetValue(component, target);
                        }
                    }
                }
            }
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            foreach (Component component in woken)
            {
                EngineLoop.Added(component);
            }
            return original is GameObject ? (T)(object)copy : (T)(object)copy.GetComponent(original.GetType());
        }

        // A copy in place: a GameObject (or a component's) where the original is, or a material.
        public static T Instantiate<T>(T original) where T : Object
        {
            if (original is Material material)
            {
                return (T)(object)new Material(material) { name = material.name + "(Clone)" };
            }
            Transform source = original is GameObject go ? go.transform : ((Component)(object)original).transform;
            return Instantiate(original, source.position, source.rotation);
        }

        static GameObject Copy(GameObject source, string name, System.Collections.Generic.List<Component> woken, System.Collections.Generic.Dictionary<Object, Object> copies)
        {
            var copy = new GameObject(name) { tag = source.tag, layer = source.layer };
            copies[source] = copy;
            copies[source.transform] = copy.transform;
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localRotation = source.transform.localRotation;
            copy.transform.localScale = source.transform.localScale;
            foreach (Component component in source.components)
            {
                if (component is Transform || component.destroyed)
                {
                    continue;
                }
                var clone = (Component)component.MemberwiseClone();
                clone._instanceId = ++_nextId;
                clone.attachedTo = copy;
                if (clone is MonoBehaviour behaviour)
                {
                    behaviour.awoken = behaviour.started = behaviour.enableCalled = false;
                }
                copy.components.Add(clone);
                copies[component] = clone;
                woken.Add(clone);
            }
            for (int i = 0; i < source.transform.childCount; i++)
            {
                GameObject child = source.transform.GetChild(i).gameObject;
                Copy(child, child.name, woken, copies).transform.SetParent(copy.transform, false);
            }
            copy.SetActive(source.activeSelf);
            return copy;
        }

        public static void Destroy(Object obj)
        {
            if (obj != null)
            {
                EngineLoop.QueueDestroy(obj);
            }
        }

        public static void DestroyImmediate(Object obj)
        {
            if (obj != null)
            {
                EngineLoop.DestroyNow(obj);
            }
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (go != null)
            {
                go.transform.root.gameObject.keptOnLoad = true;
            }
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            foreach (GameObject go in EngineLoop.objects.ToArray())
            {
                T found = go.activeInHierarchy ? go.GetComponent<T>() : null;
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = (object)a == null || a.destroyed;
            bool bNull = (object)b == null || b.destroyed;
            if (aNull || bNull)
            {
                return aNull && bNull;
            }
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public static implicit operator bool(Object obj)
        {
            return obj != null;
        }

        public override bool Equals(object other)
        {
            return other is Object o ? this == o : other == null && destroyed;
        }

        public override int GetHashCode()
        {
            return _instanceId;
        }

        public override string ToString()
        {
            return name + " (" + GetType().Name + ")";
        }
    }
}
