// Stand-in for the Unity engine's Physics, Ray and RaycastHit: gravity, and rays cast against the flat ground at y = 0 (on the Default layer and the layers 14 and 15 the game's levels put their ground on) and the scene's box and sphere colliders on the layers asked for; bodies whose colliders reach below the ground are stopped by it.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Physics
    {
        public const int DefaultRaycastLayers = ~(1 << 2);

        const int GroundLayers = 1 | 1 << 14 | 1 << 15;

        public static Vector3 gravity = new Vector3(0f, -9.81f, 0f);

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            return Cast(ray.origin, ray.direction, out hitInfo, maxDistance, layerMask, null);
        }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            return Raycast(ray, out hitInfo, maxDistance, DefaultRaycastLayers);
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance, int layerMask)
        {
            RaycastHit hit;
            return Raycast(origin, direction, out hit, maxDistance, layerMask);
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            return Cast(origin, direction, out hitInfo, maxDistance, layerMask, null);
        }

        // The nearest hit within maxDistance: the ground (no collider) or an enabled collider on a layer of the mask, whose
        // inside the ray does not start in; colliders of the ignored body are passed by (as a wheel's ray passes its own robot).
        internal static bool Cast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask, Rigidbody ignore)
        {
            hitInfo = default(RaycastHit);
            Vector3 dir = direction.normalized;
            if (dir == Vector3.zero)
            {
                return false;
            }
            float best = maxDistance;
            bool found = false;
            if ((layerMask & GroundLayers) != 0 && origin.y >= 0f && dir.y < 0f && -origin.y / dir.y <= best)
            {
                best = -origin.y / dir.y;
                hitInfo = new RaycastHit { point = origin + dir * best, normal = Vector3.up, distance = best };
                found = true;
            }
            foreach (GameObject go in EngineLoop.objects)
            {
                if (!go.activeInHierarchy || (layerMask & (1 << go.layer)) == 0)
                {
                    continue;
                }
                foreach (Component component in go.components)
                {
                    var collider = component as Collider;
                    float distance;
                    Vector3 normal;
                    if (collider != null && collider.enabled && !(collider is WheelCollider) && (ignore == null || collider.attachedRigidbody != ignore)
                        && collider.Intersect(origin, dir, out distance, out normal) && distance <= best)
                    {
                        best = distance;
                        hitInfo = new RaycastHit { point = origin + dir * distance, normal = normal, distance = distance, collider = collider };
                        found = true;
                    }
                }
            }
            return found;
        }

        // The ground's push on a body: each corner of its boxes and the lowest point of its spheres that touches the ground
        // (is within 1 cm of y = 0) gets the impulse that stops it sinking, with friction (0.6) against sliding; a body below
        // the ground is lifted out and, on the first touch, its scripts get OnCollisionEnter.
        internal static void ResolveGroundContact(Rigidbody body)
        {
            var points = new List<Vector3>();
            foreach (Collider collider in body.GetComponentsInChildren<Collider>())
            {
                if (!collider.enabled || collider.isTrigger || collider.attachedRigidbody != body)
                {
                    continue;
                }
                if (collider is BoxCollider box)
                {
                    for (int i = 0; i < 8; i++)
                    {
                        Vector3 corner = new Vector3((i & 1) == 0 ? -0.5f : 0.5f, (i & 2) == 0 ? -0.5f : 0.5f, (i & 4) == 0 ? -0.5f : 0.5f);
                        points.Add(box.transform.TransformPoint(box.center + Vector3.Scale(corner, box.size)));
                    }
                }
                else if (collider is SphereCollider sphere)
                {
                    Bounds bounds = sphere.bounds;
                    points.Add(new Vector3(bounds.center.x, bounds.min.y, bounds.center.z));
                }
            }
            const float contact = 0.01f;
            float depth = -contact;
            foreach (Vector3 point in points)
            {
                depth = Mathf.Max(depth, -point.y);
            }
            // The pushes at several points act on one another, so they are worked out again: each pass may take back some of
            // a point's push so far (never below none), and its friction, at most 0.6 of the push, follows.
            var pushes = new float[points.Count];
            var grips = new Vector3[points.Count];
            for (int pass = 0; pass < 10 && depth > -contact; pass++)
            {
                for (int i = 0; i < points.Count; i++)
                {
                    if (points[i].y >= contact)
                    {
                        continue;
                    }
                    float push = Mathf.Max(pushes[i] - body.GetPointVelocity(points[i]).y / body.InverseMassAlong(points[i], Vector3.up), 0f);
                    body.ApplyImpulse(Vector3.up * (push - pushes[i]), points[i]);
                    pushes[i] = push;
                    Vector3 slide = body.GetPointVelocity(points[i]);
                    slide.y = 0f;
                    Vector3 grip = grips[i];
                    if (slide.sqrMagnitude > 1e-8f)
                    {
                        grip -= slide / body.InverseMassAlong(points[i], slide.normalized);
                    }
                    grip = Vector3.ClampMagnitude(grip, 0.6f * push);
                    body.ApplyImpulse(grip - grips[i], points[i]);
                    grips[i] = grip;
                }
            }
            body.position += Vector3.up * Mathf.Max(depth, 0f);
            bool touching = depth > -contact;
            if (touching && !body.touchingGround)
            {
                foreach (MonoBehaviour behaviour in body.GetComponents<MonoBehaviour>())
                {
                    EngineLoop.Call(behaviour, "OnCollisionEnter", new Collision());
                }
            }
            body.touchingGround = touching;
        }
    }

    public struct RaycastHit
    {
        public Vector3 point;
        public Vector3 normal;
        public float distance;
        public Collider collider;

        public Rigidbody rigidbody
        {
            get { return collider != null ? collider.attachedRigidbody : null; }
        }

        public Transform transform
        {
            get { return collider != null ? collider.transform : null; }
        }
    }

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

    public enum ForceMode
    {
        Force,
        Acceleration,
        Impulse,
        VelocityChange
    }

    // Stand-in for the Unity engine's PhysicMaterial: the friction a collider's surface gives.
    public sealed class PhysicMaterial : Object
    {
        public float dynamicFriction = 0.6f;
        public float staticFriction = 0.6f;
    }
}
