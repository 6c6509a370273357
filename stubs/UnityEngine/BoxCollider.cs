// Stand-in for the Unity engine's BoxCollider: a box in the object's space, with the world bounds of the box turned and scaled.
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
    }
}
