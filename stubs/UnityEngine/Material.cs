// Stand-in for the Unity engine's Material: a shader and the colours, numbers and textures set on it; a material has the properties set on it.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Material : Object
    {
        readonly Dictionary<string, object> _properties;

        public Shader shader;
        public Vector2 mainTextureOffset;

        public Material(Shader shader)
        {
            this.shader = shader;
            _properties = new Dictionary<string, object>();
        }

        public Material(Material source)
        {
            shader = source.shader;
            name = source.name;
            _properties = new Dictionary<string, object>(source._properties);
        }

        public Color color
        {
            get { return GetColor("_Color"); }
            set { SetColor("_Color", value); }
        }

        public bool HasProperty(string propertyName)
        {
            return _properties.ContainsKey(propertyName);
        }

        public void SetColor(string propertyName, Color value)
        {
            _properties[propertyName] = value;
        }

        public Color GetColor(string propertyName)
        {
            object value;
            return _properties.TryGetValue(propertyName, out value) && value is Color c ? c : Color.clear;
        }

        public void SetFloat(string propertyName, float value)
        {
            _properties[propertyName] = value;
        }

        public float GetFloat(string propertyName)
        {
            object value;
            return _properties.TryGetValue(propertyName, out value) && value is float f ? f : 0f;
        }

        public void SetVector(string propertyName, Vector4 value)
        {
            _properties[propertyName] = value;
        }

        public void SetTexture(string propertyName, Texture value)
        {
            _properties[propertyName] = value;
        }

        public Texture GetTexture(string propertyName)
        {
            object value;
            return _properties.TryGetValue(propertyName, out value) ? value as Texture : null;
        }
    }
}
