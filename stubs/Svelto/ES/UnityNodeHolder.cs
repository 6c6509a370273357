// Small replacement for Svelto's ES.UnityNodeHolder: a MonoBehaviour that builds its node and fills the node's fields with components of its object.
using System.Reflection;
using UnityEngine;

namespace Svelto.ES
{
    public abstract class UnityNodeHolder<NodeType> : MonoBehaviour where NodeType : class, INode
    {
        NodeType _node;

        public INode node
        {
            get
            {
                if (_node == null)
                {
                    _node = GenerateNode();
                    foreach (FieldInfo nodeField in typeof(NodeType).GetFields(BindingFlags.Instance | BindingFlags.Public))
                    {
                        foreach (Component component in GetComponentsInChildren<Component>(true))
                        {
                            if (nodeField.FieldType.IsInstanceOfType(component))
                            {
                                nodeField.SetValue(_node, component);
                                break;
                            }
                        }
                    }
                }
                return _node;
            }
        }

        protected abstract NodeType GenerateNode();
    }
}
