// Stand-in for the Unity engine's Renderer: the materials an object is drawn with, its own copies; nothing is drawn.
namespace UnityEngine
{
    public class Renderer : Component
    {
        public Material[] materials = new Material[0];

        public Material material
        {
            get { return materials.Length > 0 ? materials[0] : null; }
            set { materials = new[] { value }; }
        }
    }

    public sealed class MeshRenderer : Renderer
    {
    }
}
