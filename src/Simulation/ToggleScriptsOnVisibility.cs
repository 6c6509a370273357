/*
 * Sets isHidden on every IVisibilityTracker script under this object whenever the rigidbody's
 * centre of mass enters or leaves the main camera's padded view and distance range. The visibility
 * test matches ToggleKinematicOnVisibility. Paused objects use the enter tolerance and the lower
 * distance, and active ones use the leave tolerance and the upper distance. A maximum distance,
 * scaled by the tracker's active progress, caps both. Trackers are collected once in Awake, and
 * null entries are dropped the next time visibility changes. InitialiseScriptsOnVisibilitySettings
 * supplies the distances. Until it runs, the maximum distance is 0 and the object almost never
 * counts as visible.
 */
using System.Collections.Generic;
using Svelto.IoC;
using UnityEngine;

namespace Simulation
{
    /// <summary>
    /// Toggles scripts on/off when player is not looking at an object
    /// </summary>
    public sealed class ToggleScriptsOnVisibility : MonoBehaviour
    {
        [Inject] 
        internal MachineTracker ViewportScale { private get; set; }

        Rigidbody _rb;

        float _enterViewportTolerance = 0.2f;
        float _leaveViewportTolerance = 0.1f;

        float _lowerRemoteActiveThreshold;
        float _upperRemoteActiveThreshold;
        float _maxActiveThreshold;
        float _sqMaxActiveThreshold;
        
        Camera _cam;
        Transform _camTransform;

        /// <summary>
        /// Starts false, so trackers are only touched once the object is first judged not visible.
        /// </summary>
        bool _isPaused;

        List<IVisibilityTracker> _visibilityTrackers = new List<IVisibilityTracker>();

        void Awake()
        {
            _rb = GetComponent<Rigidbody>();
            // Scans once in Awake, so trackers added to children later are not included.
            var components = GetComponentsInChildren<MonoBehaviour>();
            for( int i=0; i<components.Length; ++i )
            {
                if (components[i] is IVisibilityTracker)
                    _visibilityTrackers.Add(components[i] as IVisibilityTracker);
            }

            _cam = Camera.main;
            _camTransform = _cam.transform;
        }

        public void InitialiseScriptsOnVisibilitySettings(ScriptsOnVisibilitySettings settings)
        {
            _enterViewportTolerance = settings.findViewportTolerance;
            _leaveViewportTolerance = settings.loseViewportTolerance;
            _lowerRemoteActiveThreshold = settings.cameraLowerInactivityDistance;
            _upperRemoteActiveThreshold = settings.cameraUpperInactivityDistance;
            _maxActiveThreshold = settings.maxCameraActivityDistance;
            _sqMaxActiveThreshold = _maxActiveThreshold * _maxActiveThreshold;
        }

        void Update()
        {
            if( _cam == null ) return;

            bool isVisible = IsVisible();

            // Equal values mean visibility changed since the last switch, so the trackers are
            // updated only on transitions, not every frame.
            if(_isPaused == isVisible)
            {
                _isPaused = !isVisible;
                for (int i=0; i<_visibilityTrackers.Count; ++i)
                {
                    var tracker = _visibilityTrackers[i];
                    // After a removal, i-- makes the loop check the same index again.
                    if( tracker != null )
                        tracker.isHidden = !isVisible;
                    else
                        _visibilityTrackers.UnorderedRemoveAt(i--);
                }
            }
        }

        bool IsVisible()
        {
            float viewDrawDistance = ViewportScale.GetActiveProgress();
            // A progress of 0 is treated as 1, so the thresholds are not scaled to zero.
            if( viewDrawDistance == 0 ) {
                viewDrawDistance = 1;
            }
            
            Vector3 viewPos = _cam.WorldToViewportPoint( _rb.worldCenterOfMass );

            float tolerance;
            if( _isPaused )
                tolerance = _enterViewportTolerance;
            else
                tolerance = _leaveViewportTolerance;

            // Scaling the tolerance by progress widens or narrows the padded viewport. Points with
            // negative z are behind the camera.
            tolerance *= viewDrawDistance;

            bool inView = viewPos.y >= -tolerance
                && viewPos.y <= 1+tolerance
                && viewPos.x >= -tolerance
                && viewPos.x <= 1 +tolerance
                && viewPos.z >= 0;

            float sqDist = (_rb.worldCenterOfMass - _camTransform.position).sqrMagnitude;

            // The near distance keeps the object active even when it is off screen.
            if( _isPaused)
                inView |= sqDist <= _lowerRemoteActiveThreshold*_lowerRemoteActiveThreshold;
            else 
                inView |= sqDist <= _upperRemoteActiveThreshold*_upperRemoteActiveThreshold;

            // The distance cap applies even when the object is in view. A progress of 0.25 halves
            // the allowed distance.
            inView &= sqDist <= _sqMaxActiveThreshold * viewDrawDistance;

            return inView;
        }
    }
}
