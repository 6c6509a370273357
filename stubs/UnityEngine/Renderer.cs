// Stand-in for the Unity engine's renderers and mesh filter: they hold the meshes, materials and colours set on them; nothing is drawn.
namespace UnityEngine.Rendering
{
    public enum ShadowCastingMode
    {
        Off,
        On,
        TwoSided,
        ShadowsOnly
    }
}

namespace UnityEngine
{
    public class Renderer : Component
    {
        Material[] _materials = new Material[0];
        bool _instanced;

        public bool enabled = true;

        // Like the engine, the getters hand out a copy of the array.
        public Material[] sharedMaterials
        {
            get { return (Material[])_materials.Clone(); }
            set { _materials = (Material[])value.Clone(); _instanced = false; }
        }

        // Like the engine, the first read gives this renderer copies of its materials of its own.
        public Material[] materials
        {
            get
            {
                if (!_instanced)
                {
                    _materials = System.Array.ConvertAll(_materials, m => m == null ? null : new Material(m));
                    _instanced = true;
                }
                return sharedMaterials;
            }
            set { sharedMaterials = value; _instanced = true; }
        }

        public Material material
        {
            get { return materials.Length > 0 ? materials[0] : null; }
            set { materials = new[] { value }; }
        }

        public Material sharedMaterial
        {
            get { return _materials.Length > 0 ? _materials[0] : null; }
            set { _materials = new[] { value }; }
        }
    }

    public sealed class MeshRenderer : Renderer
    {
        public Rendering.ShadowCastingMode shadowCastingMode = Rendering.ShadowCastingMode.On;

        public bool receiveShadows = true;
    }

    public sealed class SkinnedMeshRenderer : Renderer
    {
        public Mesh sharedMesh;
    }

    public sealed class MeshFilter : Component
    {
        public Mesh sharedMesh;

        public Mesh mesh
        {
            get { return sharedMesh; }
            set { sharedMesh = value; }
        }
    }
}
