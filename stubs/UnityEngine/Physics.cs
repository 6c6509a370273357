// Stand-in for the Unity engine's Ray, RaycastHit and Physics.Raycast: a ray hits the box and sphere colliders of the active objects on the layers asked for, and the flat ground at y = 0 (Default layer).
namespace UnityEngine
{
    public struct Ray
    {
        public Vector3 origin;
        public Vector3 direction;

        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            this.direction = direction.normalized;
        }

        public Vector3 GetPoint(float distance)
        {
            return origin + direction * distance;
        }
    }

    public struct RaycastHit
    {
        public Vector3 point;
        public Vector3 normal;
        public float distance;
        public Collider collider;

        public Transform transform
        {
            get { return collider != null ? collider.transform : null; }
        }

        // The body the collider moves with: the nearest Rigidbody up its hierarchy.
        public Rigidbody rigidbody
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                {
                    Rigidbody body = t.GetComponent<Rigidbody>();
                    if (body != null)
                    {
                        return body;
                    }
                }
                return null;
            }
        }
    }

    public static class Physics
    {
        public const int DefaultRaycastLayers = ~(1 << 2);

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = new RaycastHit { distance = float.PositiveInfinity };
            if ((layerMask & 1) != 0 && ray.direction.y < 0f && ray.origin.y >= 0f)
            {
                float distance = ray.origin.y / -ray.direction.y;
                hitInfo = new RaycastHit { distance = distance, point = ray.GetPoint(distance), normal = Vector3.up };
            }
            foreach (GameObject go in EngineLoop.objects)
            {
                if (go.destroyed || !go.activeInHierarchy || (layerMask & (1 << go.layer)) == 0)
                {
                    continue;
                }
                foreach (Collider collider in go.GetComponents<Collider>())
                {
                    float distance;
                    Vector3 normal;
                    if (Hit(collider, ray, out distance, out normal) && distance < hitInfo.distance)
                    {
                        hitInfo = new RaycastHit { distance = distance, point = ray.GetPoint(distance), normal = normal, collider = collider };
                    }
                }
            }
            return hitInfo.distance <= maxDistance;
        }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            return Raycast(ray, out hitInfo, maxDistance, DefaultRaycastLayers);
        }

        static bool Hit(Collider collider, Ray ray, out float distance, out Vector3 normal)
        {
            distance = 0f;
            normal = Vector3.zero;
            Transform t = collider.transform;
            if (collider is BoxCollider box)
            {
                // The slab test in the box's own space; the hit point goes back to the world for its distance.
                Vector3 origin = t.InverseTransformPoint(ray.origin) - box.center;
                Vector3 direction = t.InverseTransformDirection(ray.direction);
                Vector3 scale = t.lossyScale;
                direction = new Vector3(direction.x / scale.x, direction.y / scale.y, direction.z / scale.z);
                float near = float.NegativeInfinity;
                float far = float.PositiveInfinity;
                int nearAxis = 0;
                for (int axis = 0; axis < 3; axis++)
                {
                    float half = box.size[axis] * 0.5f;
                    if (Mathf.Abs(direction[axis]) < 1e-9f)
                    {
                        if (Mathf.Abs(origin[axis]) > half)
                        {
                            return false;
                        }
                        continue;
                    }
                    float t1 = (-half - origin[axis]) / direction[axis];
                    float t2 = (half - origin[axis]) / direction[axis];
                    if (t1 > t2)
                    {
                        float swap = t1; t1 = t2; t2 = swap;
                    }
                    if (t1 > near)
                    {
                        near = t1;
                        nearAxis = axis;
                    }
                    far = Mathf.Min(far, t2);
                }
                if (near > far || far < 0f || near < 0f)
                {
                    return false;
                }
                Vector3 local = origin + direction * near;
                Vector3 face = Vector3.zero;
                face[nearAxis] = Mathf.Sign(local[nearAxis]);
                distance = Vector3.Distance(ray.origin, t.TransformPoint(local + box.center));
                normal = t.TransformDirection(face).normalized;
                return true;
            }
            if (collider is SphereCollider sphere)
            {
                Bounds bounds = sphere.bounds;
                float radius = bounds.extents.x;
                Vector3 toCentre = bounds.center - ray.origin;
                float along = Vector3.Dot(toCentre, ray.direction);
                float squared = radius * radius - (toCentre.sqrMagnitude - along * along);
                if (squared < 0f || along + Mathf.Sqrt(squared) < 0f)
                {
                    return false;
                }
                distance = along - Mathf.Sqrt(squared);
                if (distance < 0f)
                {
                    return false;
                }
                normal = (ray.GetPoint(distance) - bounds.center).normalized;
                return true;
            }
            return false;
        }
    }
}
