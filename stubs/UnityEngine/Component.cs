// Stand-in for the Unity engine's Component: a part attached to a GameObject.
using System;

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject attachedTo;

        public GameObject gameObject
        {
            get { return attachedTo; }
        }

        public Transform transform
        {
            get { return attachedTo.transform; }
        }

        public override string name
        {
            get { return attachedTo.name; }
            set { attachedTo.name = value; }
        }

        public string tag
        {
            get { return attachedTo.tag; }
            set { attachedTo.tag = value; }
        }

        public bool CompareTag(string tag)
        {
            return attachedTo.tag == tag;
        }

        public T GetComponent<T>()
        {
            return attachedTo.GetComponent<T>();
        }

        public Component GetComponent(Type type)
        {
            return attachedTo.GetComponent(type);
        }

        public T[] GetComponents<T>()
        {
            return attachedTo.GetComponents<T>();
        }

        public T GetComponentInChildren<T>()
        {
            return attachedTo.GetComponentInChildren<T>();
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            return attachedTo.GetComponentsInChildren<T>(includeInactive);
        }

        public T GetComponentInParent<T>()
        {
            return attachedTo.GetComponentInParent<T>();
        }

        public void SendMessage(string methodName, object value = null)
        {
            attachedTo.SendMessage(methodName, value);
        }
    }
}
