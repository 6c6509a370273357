using UnityEngine;

namespace Simulation
{
    /// <summary>
    /// A track wheel that follows the ground: a ray cast down from raycastingObj places the wheel's transform.
    /// </summary>
    [System.Serializable]
    public sealed class TrackSuspensionItem
    {
        public Transform transform;
        public Transform raycastingObj;
        public float raycastDist = 1f;

        /// <summary>
        /// The ray is turned as the base, so it points down whatever way the track's own transform is turned.
        /// </summary>
        public void InitSuspension(Transform track, Transform baseRotation)
        {
            raycastingObj.rotation = (baseRotation != null ? baseRotation : track).rotation;
        }
    }
}
