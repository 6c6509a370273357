// Stand-in for the Unity engine's SphereCollider: a ball in the object's space, scaled by the largest scale axis, met by rays on its surface.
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

        internal override bool Intersect(Vector3 origin, Vector3 direction, out float distance, out Vector3 normal)
        {
            distance = 0f;
            normal = Vector3.zero;
            Bounds ball = bounds;
            float r = ball.extents.x;
            Vector3 offset = origin - ball.center;
            float along = Vector3.Dot(offset, direction);
            float square = along * along - (offset.sqrMagnitude - r * r);
            if (offset.sqrMagnitude <= r * r || square < 0f || -along - Mathf.Sqrt(square) < 0f)
            {
                return false;
            }
            distance = -along - Mathf.Sqrt(square);
            normal = (origin + direction * distance - ball.center).normalized;
            return true;
        }
    }
}
