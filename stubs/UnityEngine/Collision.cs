// Stand-in for the Unity engine's Collision: what a contact between two bodies reports.
namespace UnityEngine
{
    public class Collision
    {
    }
}
