/*
 * Builds a box shape from a BoxCollider, giving its world-scaled size and its centre relative to
 * the player root's position. The BoxCollider cast has no null check, so the collider is expected
 * to be a box.
 */
using UnityEngine;

internal sealed class ColliderBounds : BoxShape {
    public ColliderBounds(UnityEngine.Collider collider) {
        BoxCollider box = collider as BoxCollider;
        Transform trans = collider.GetComponent<Transform>();
        Transform rootTransform = PlayerRootLocator.GetRootTransform(trans);
        Vector3 transLossyScale = trans.lossyScale;
        Vector3 extents = Vector3.zero;
        for(int index = 0; index < 3; ++index) {
            extents[index] = box.size[index] * transLossyScale[index];
        }
        // The scaled extents are rotated as one vector, then each axis is made positive. For
        // example, size (1,2,1) with scale (2,1,1) gives (2,2,1); a 90° turn about Y gives
        // (1,2,-2), which is stored as (1,2,2).
        extents = trans.rotation * extents;
        for(int index = 0; index < 3; ++index) {
            extents[index] = Mathf.Abs(extents[index]);
        }
        size = extents;
        position = trans.position - rootTransform.position + trans.rotation * Vector3.Scale(box.center, transLossyScale);
    }

    private UnityEngine.Vector3 size;

    private UnityEngine.Vector3 position;

    public UnityEngine.Vector3 GetSize() {
        return size;
    }

    public UnityEngine.Vector3 GetPosition() {
        return position;
    }
}
