/*
 * Animates one ski's visible parts each frame. The steering node turns to the ski state's steer
 * angle, or to a value written from outside when the ski belongs to a remote player. Two ground
 * raycasts set how far the suspension node sits between its compressed and extended positions, and
 * how the hinge tilts. Start must run first to cache the transform, the CubeSki and the neutral
 * travel length used to normalise the ray distances.
 */
using UnityEngine;

namespace Simulation
{
    public class SkiGraphics : MonoBehaviour, IDisableOffScreen, IRemoteMultiplayer
    {
        public Transform steeringNode;
        public Transform suspensionNode;
        public Transform suspensionHinge;
        public Transform compressedPosition;
        public Transform extendedPosition;
        public Transform raycastPoint;

        public float raycastOffset = 1.0f;
        public float raycastDist = 1.0f;
        public float raycastBackTrack = 0.2f;

        CubeSki _cube;
        Rotator3 _rotator;
        Transform _thisTransform;
        float _rayNeutralValue;
        bool _isRemotePlayer;
        float _steerAngle;

        public bool isRemotePlayer
        {
            set { _isRemotePlayer = value; }
        }

        public float steerAngle
        {
            get { return _steerAngle; }
            set { _steerAngle = value; }
        }

        void Start()
        {
            _thisTransform = GetComponent<Transform>();
            _cube = GetComponentInChildren<CubeSki>();

            // The neutral length is the travel between the compressed and extended points along
            // up, clamped to 0.001..raycastDist. The lower bound keeps the later division from
            // being by zero.
            _rayNeutralValue = Mathf.Clamp(Mathf.Abs(Vector3.Dot(extendedPosition.position - compressedPosition.position, _thisTransform.up)), 0.001f, raycastDist);
        }

        void Update()
        {
            DoSteer();
            DoProcedurals();
        }

        void DoSteer()
        {
            if (steeringNode != null)
            {
                // For remote players the angle is not read from the ski state; whatever was last
                // written to steerAngle is shown.
                if (!_isRemotePlayer)
                {
                    steerAngle = _cube.GetSkiState().steerAngle;
                }

                steeringNode.localRotation = Quaternion.AngleAxis(steerAngle, Vector3.up);
            }
        }

        void DoProcedurals()
        {
            Vector3 up = _thisTransform.up;

            // The two rays are offset forward and back along the transform's forward axis by
            // raycastOffset.
            Vector3 sideWiseOffSet = _thisTransform.forward * raycastOffset;
            // The start point is moved back by raycastBackTrack, and the ray length adds that
            // amount. The backtrack is subtracted from the hit distance, e.g. a hit at 0.7 with
            // backtrack 0.2 gives 0.5, clamped to 0..raycastDist.
            Vector3 rayStart = raycastPoint.position - raycastBackTrack * up;

            RaycastHit leftHit;
            RaycastHit rightHit;
            bool leftRayHit = Physics.Raycast(rayStart + sideWiseOffSet, up, out leftHit,
                raycastDist + raycastBackTrack, PhysicsLayers.kGround);
            bool rightRayHit = Physics.Raycast(rayStart - sideWiseOffSet, up, out rightHit,
                raycastDist + raycastBackTrack, PhysicsLayers.kGround);

            // A ray that misses counts as the full raycastDist, so the suspension shows fully
            // extended there.
            float leftSideDist = raycastDist;
            float rightSideDist = raycastDist;

            if (leftRayHit)
                leftSideDist = Mathf.Clamp(leftHit.distance - raycastBackTrack, 0f, raycastDist);

            if (rightRayHit)
                rightSideDist = Mathf.Clamp(rightHit.distance - raycastBackTrack, 0f, raycastDist);

            float middleDist = (leftSideDist + rightSideDist) * 0.5f;
            // Uses the mean of the two distances over the neutral length, e.g. 0.3 / 0.6 = 0.5,
            // placing the suspension halfway between compressed and extended.
            float norm = Mathf.Clamp01(middleDist / _rayNeutralValue);

            // The tilt comes from the difference over the ray span, e.g. left 0.5, right 0.3,
            // offset 1 gives atan(0.1), about 5.7°.
            float hingeAngle = Mathf.Atan2(leftSideDist - rightSideDist, 2f * raycastOffset);

            suspensionNode.position = (1f - norm) * compressedPosition.position + norm * extendedPosition.position;
            suspensionHinge.localRotation = Quaternion.AngleAxis(hingeAngle * Mathf.Rad2Deg, Vector3.right);

            // Debug rays start at raycastPoint without the backtrack and show the clamped
            // distances.
            Debug.DrawRay(raycastPoint.position + sideWiseOffSet, up * leftSideDist, Color.green);
            Debug.DrawRay(raycastPoint.position - sideWiseOffSet, up * rightSideDist, Color.green);
        }
    }
}
