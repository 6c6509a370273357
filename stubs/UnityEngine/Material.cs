// Stand-in for the Unity engine's Material: holds the texture offset set on it; nothing is drawn.
namespace UnityEngine
{
    public class Material : Object
    {
        public Vector2 mainTextureOffset;
    }
}
