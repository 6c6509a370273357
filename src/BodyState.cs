using UnityEngine;

/// <summary>
/// A rigid body's state: the time it was taken and the snapshot of each of its pieces.
/// </summary>
internal sealed class BodyState
{
    public float timeStamp;
    public BodyStateSnapshot[] positions;

    /// <summary>
    /// The body's position, rotation and velocity at one moment, and its extents.
    /// </summary>
    internal sealed class BodyStateSnapshot
    {
        public Vector3 position;
        public Quaternion rotation;
        public Vector3 velocity;
        public Vector3 maxExtents;
        public Vector3 maxExtentsPoint;

        public BodyStateSnapshot()
        {
        }

        public BodyStateSnapshot(Rigidbody body)
        {
            position = body.position;
            rotation = body.rotation;
            velocity = body.velocity;
        }
    }
}
