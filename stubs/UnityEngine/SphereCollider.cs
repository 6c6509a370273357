// Stand-in for the Unity engine's SphereCollider: a ball in the object's space, scaled by the largest scale axis.
namespace UnityEngine
{
    public sealed class SphereCollider : Collider
    {
        public Vector3 center;

        public float radius = 0.5f;

        public override Bounds bounds
        {
            get
            {
                Vector3 scale = transform.lossyScale;
                float worldRadius = radius * Mathf.Max(Mathf.Abs(scale.x), Mathf.Abs(scale.y), Mathf.Abs(scale.z));
                return new Bounds(transform.TransformPoint(center), Vector3.one * worldRadius * 2f);
            }
        }
    }
}
