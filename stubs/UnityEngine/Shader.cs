// Stand-in for the Unity engine's Shader: a shader is known by its name; one object a name.
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Shader : Object
    {
        static readonly Dictionary<string, Shader> _byName = new Dictionary<string, Shader>();

        public static Shader Find(string name)
        {
            Shader shader;
            if (!_byName.TryGetValue(name, out shader))
            {
                shader = new Shader { name = name };
                _byName.Add(name, shader);
            }
            return shader;
        }
    }
}
