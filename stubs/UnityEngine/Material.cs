// Stand-in for the Unity engine's Material and Shader: a material holds the values set on it, and has a property once one is set.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Material : Object
    {
        readonly Dictionary<string, object> _values = new Dictionary<string, object>();

        public Shader shader;

        public Material(Shader shader)
        {
            this.shader = shader;
        }

        public bool HasProperty(string propertyName)
        {
            return _values.ContainsKey(propertyName);
        }

        public void SetFloat(string propertyName, float value)
        {
            _values[propertyName] = value;
        }

        public float GetFloat(string propertyName)
        {
            object value;
            return _values.TryGetValue(propertyName, out value) ? (float)value : 0f;
        }

        public void SetVector(string propertyName, Vector4 value)
        {
            _values[propertyName] = value;
        }
    }

    public class Shader : Object
    {
        public static Shader Find(string name)
        {
            return new Shader { name = name };
        }
    }
}
