/*
 * Freezes a rigidbody by making it kinematic and turning off gravity when its centre of mass is
 * out of the main camera's view and out of range, then unfreezes it when it comes back. The test
 * uses hysteresis. While paused, it applies the enter tolerance and the lower distance. While
 * active, it applies the leave tolerance and the upper distance. Either way, a maximum distance
 * scaled by the tracker's active progress caps the result.
 */
using Svelto.IoC;
using UnityEngine;

namespace Simulation
{
	/// <summary>
	/// Toggles physics on/off when player is not looking at an object
	/// </summary>
	public sealed class ToggleKinematicOnVisibility : MonoBehaviour
	{
		[Inject] 
		internal MachineTracker ViewportScale { private get; set; }

		public bool isPaused { get; private set; }
		/// <summary>
		/// When false, isPaused still follows visibility but the rigidbody is left untouched.
		/// </summary>
		public bool toggleRB { private get; set; }

		Rigidbody _rb;
		Camera _cam;
		Transform _camTransform;

		float _lowerRemoteActiveThreshold;
		float _upperRemoteActiveThreshold;
		float _maxActiveThreshold;
		/// <summary>
		/// This stays 0 until InitialiseKinematicOnVisibilitySettings runs, so before then the
		/// object counts as visible only at the camera's own position.
		/// </summary>
		float _sqMaxActiveThreshold;

		float _enterViewportTolerance = 0.2f;
		float _leaveViewportTolerance = 0.1f;

		void Awake()
		{
			toggleRB = true;
			isPaused = false;
			_rb = GetComponent<Rigidbody>();
			_cam = Camera.main;
			_camTransform = _cam.transform;
		}

		void Start()
		{
			if(toggleRB)
			{
				bool isVisible = IsVisible ();
				_rb.isKinematic = !isVisible;
				_rb.useGravity = isVisible;
			}
		}

		public void InitialiseKinematicOnVisibilitySettings(KinematicOnVisibilitySettings settings)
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

			// Equal values mean the state has flipped. For example, an unpaused object that is no
			// longer visible becomes paused.
			if(isPaused == isVisible)
			{
				isPaused = !isVisible;
				if(toggleRB)
				{
					_rb.isKinematic = !isVisible;
					_rb.useGravity = isVisible;
				}
			}
		}

		bool IsVisible()
		{
			float viewDrawDistance = ViewportScale.GetActiveProgress();
			// A progress of 0 is treated as 1, so the thresholds are not shrunk to nothing.
			if( viewDrawDistance == 0 ) {
				viewDrawDistance = 1;
			}
			
			Vector3 viewPos = _cam.WorldToViewportPoint( _rb.worldCenterOfMass );

			float tolerance;
			if( isPaused )
				tolerance = _enterViewportTolerance;
			else
				tolerance = _leaveViewportTolerance;

			// Pads the viewport's 0 to 1 range. A tolerance of 0.2 at progress 1 accepts x from
			// -0.2 to 1.2. A negative z means the point is behind the camera.
			tolerance *= viewDrawDistance;

			bool inView = viewPos.y >= -tolerance
				&& viewPos.y <= 1+tolerance
				&& viewPos.x >= -tolerance
				&& viewPos.x <= 1 +tolerance
				&& viewPos.z >= 0;

			float sqDist = (_rb.worldCenterOfMass - _camTransform.position).sqrMagnitude;

			if( isPaused)
				inView |= sqDist <= _lowerRemoteActiveThreshold*_lowerRemoteActiveThreshold;
			else 
				inView |= sqDist <= _upperRemoteActiveThreshold*_upperRemoteActiveThreshold;

			// The squared limit is multiplied by progress itself, not progress squared. A progress
			// of 0.25 therefore halves the distance limit.
			inView &= sqDist <= _sqMaxActiveThreshold * viewDrawDistance;

			return inView;
		}
	}
}
