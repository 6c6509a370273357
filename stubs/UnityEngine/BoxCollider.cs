// Stand-in for the Unity engine's BoxCollider: a box in the object's space, with the world bounds of the box turned and scaled, met by rays on its faces.
namespace UnityEngine
{
    public sealed class BoxCollider : Collider
    {
        public Vector3 center;

        public Vector3 size = Vector3.one;

        public override Bounds bounds
        {
            get
            {
                Vector3 half = Vector3.Scale(size, transform.lossyScale) * 0.5f;
                Quaternion turn = transform.rotation;
                Vector3 extents = Vector3.zero;
                for (int axis = 0; axis < 3; axis++)
                {
                    Vector3 edge = turn * new Vector3(axis == 0 ? half.x : 0f, axis == 1 ? half.y : 0f, axis == 2 ? half.z : 0f);
                    extents += new Vector3(Mathf.Abs(edge.x), Mathf.Abs(edge.y), Mathf.Abs(edge.z));
                }
                return new Bounds(transform.TransformPoint(center), extents * 2f);
            }
        }

        // The slab test in the box's own space: the ray enters through the face it crosses last on the way in.
        internal override bool Intersect(Vector3 origin, Vector3 direction, out float distance, out Vector3 normal)
        {
            distance = 0f;
            normal = Vector3.zero;
            Vector3 start = transform.InverseTransformPoint(origin) - center;
            Vector3 step = transform.InverseTransformPoint(origin + direction) - transform.InverseTransformPoint(origin);
            Vector3 half = size * 0.5f;
            float enter = float.NegativeInfinity;
            float exit = float.PositiveInfinity;
            int face = -1;
            for (int axis = 0; axis < 3; axis++)
            {
                if (Mathf.Abs(step[axis]) < 1e-9f)
                {
                    if (Mathf.Abs(start[axis]) > half[axis])
                    {
                        return false;
                    }
                    continue;
                }
                float near = (-Mathf.Sign(step[axis]) * half[axis] - start[axis]) / step[axis];
                float far = (Mathf.Sign(step[axis]) * half[axis] - start[axis]) / step[axis];
                if (near > enter)
                {
                    enter = near;
                    face = axis;
                }
                exit = Mathf.Min(exit, far);
            }
            if (face < 0 || enter < 0f || enter > exit)
            {
                return false;
            }
            Vector3 outward = Vector3.zero;
            outward[face] = -Mathf.Sign(step[face]);
            distance = enter;
            normal = transform.TransformDirection(outward).normalized;
            return true;
        }
    }
}
