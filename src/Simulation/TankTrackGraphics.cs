/*
 * Animates tank-track visuals: it places suspension wheels from raycasts, scrolls the track
 * texture, and spins wheel meshes from the track's measured speed. FixedUpdate raycasts each
 * suspension item, then derives a signed speed from how far this transform moved along the robot
 * root's forward axis. From that speed it computes track RPM and advances the texture offset.
 * Update spins wheels using the most recent speed stored by FixedUpdate. Wheel radii arrive
 * through SetWheelColliderInfo, which WheelColliderCreator calls on components of the same
 * GameObject during its Awake.
 */
using UnityEngine;

namespace Simulation
{
	public class TankTrackGraphics : MonoBehaviour, IDisableOffScreen, IIsGrounded, IWheelColliderInfo
	{
	    public TrackSuspensionItem[] suspensionItems = new TrackSuspensionItem[0];
	    public Transform baseRotation;
	    public TrackScrollItem trackScroll;
	    public WheelSpinItem[] spinningItems = new WheelSpinItem[0];

		#region init
		/// <summary>
		/// A spin item gets the radius only when its wheelObj matches. Every wheel's radius is also
		/// passed to trackScroll, whether or not a spin item matched.
		/// </summary>
		void IWheelColliderInfo.SetWheelColliderInfo (WheelColliderData wheelColliderData)
		{
			for (int i = 0; i < spinningItems.Length; i++) 
			{
				var spinItem = spinningItems [i];
				if (spinItem.wheelObj == wheelColliderData.wheelObj) {
					spinItem.InitSpinning (wheelColliderData.radius);
				}
			}
			trackScroll.AddWheelRadius (wheelColliderData.radius);
		}

        void IWheelColliderInfo.WheelColliderActivated()
        {
        }
		#endregion

		/// <summary>
		/// Each suspension raycast overwrites this flag, so after FixedUpdate it reflects only the
		/// last suspension item.
		/// </summary>
		bool _isGrounded;

		public bool isGrounded
		{ 
			get { return _isGrounded; } 
			set { _isGrounded = value; }
		}

		float _rpm;

		public float rpm
		{
			get { return _rpm; }

			private set { _rpm = value; }
		}

		float _maxRPM;

		public float maxRPM
		{
			get { return _maxRPM; }

			private set { _maxRPM = value; }
		}

		/// <summary>
		/// The setter is public and the getter private. The value multiplies both the texture
		/// scroll and the wheel spin.
		/// </summary>
		public float wheelScrollScale
		{
			private get { return _scrollScale; }
			set { _scrollScale = value; }
		}

		Transform _thisTransform;
		Transform _grandParentTransform;

		Vector3 _lastPos;
		RaycastHit _wheelHit;
		float _speed;

		int _layerMask;

		float _scrollScale = 1f;
		
		void Awake()
		{
			_thisTransform = transform;

		    // Raycasts hit only these two ground layers.
		    _layerMask = (1 << PhysicsLayers.Ground) | (1 << PhysicsLayers.GroundNoPlayer);
		}

		void Start()
		{
			// Seeds the previous position so the first FixedUpdate measures real movement instead
			// of a jump from the origin.
			_lastPos = _thisTransform.position;
			_grandParentTransform = _thisTransform.GetRobotRoot().transform;
			
			trackScroll.InitScrolling ();

			for (int i = 0; i < suspensionItems.Length; i++) 
			{
				suspensionItems [i].InitSuspension (_thisTransform, baseRotation);
			}
		}

		void FixedUpdate()
		{
		    for (int i = 0; i < suspensionItems.Length; i++)
		    {
		        SuspendWheel(suspensionItems[i]);
		    }

		    var newPos = _thisTransform.position;
            Vector3 posDiff = newPos - _lastPos;
            // The sign of the projection onto the root's forward axis makes reversing give
            // negative speed. Mathf.Sign returns 1 for 0.
            float movementScalarTemp = Mathf.Sign(Vector3.Dot(posDiff, _grandParentTransform.forward));

            // Worked example: moving 0.1 units in a 0.02 s step gives a speed of 5 units per
            // second.
            _speed = movementScalarTemp * posDiff.magnitude / Time.deltaTime;

            _lastPos = newPos;

            TrackRotation();
		}

	    void Update()
	    {
	        for (int i = 0; i < spinningItems.Length; i++)
	        {
	            SpinWheel(spinningItems[i]);
	        }
	    }

	    void SuspendWheel(TrackSuspensionItem suspensionItem)
		{
			float hitDist = suspensionItem.raycastDist;

			// Casts down this item's own up axis, no further than raycastDist.
			_isGrounded = Physics.Raycast(suspensionItem.raycastingObj.position, -suspensionItem.raycastingObj.up, out _wheelHit, suspensionItem.raycastDist, _layerMask);

			if (_isGrounded) {
				hitDist = _wheelHit.distance;
			}

			if (suspensionItem.transform != null) 
			{
				var pos = suspensionItem.raycastingObj.position;
				// The wheel is offset along this transform's -right axis, not along the ray. With
				// no hit it sits at the full raycastDist.
				var dir = -_thisTransform.right;
				var newPos = pos + dir * hitDist;
				suspensionItem.transform.position = newPos;
			}
		}

		void TrackRotation()
		{
			CalculateRPM ();

			float rpm = this.rpm;

			// Smooths RPM as a moving average over the last numberFramesToAvg physics steps,
			// dropping the oldest values once the queue is full.
			if (trackScroll.numberFramesToAvg > 0) 
			{
				trackScroll.pastRPM.Enqueue (rpm);

				while (trackScroll.pastRPM.Count > trackScroll.numberFramesToAvg) 
				{
					trackScroll.pastRPM.Dequeue ();
				}

				rpm = 0;
				foreach (float f in trackScroll.pastRPM) 
				{
					rpm += f;
				}
				rpm /= trackScroll.pastRPM.Count;
			}

			// RPM divided by 60 is revolutions per second. For example, 120 RPM with both scales
			// at 1 and a 0.02 s step adds 0.04 to the offset.
			trackScroll.scrollAmount += rpm * trackScroll.scrollScale * wheelScrollScale * Time.deltaTime / 60.0f;
			trackScroll.scrollingMaterial.mainTextureOffset = 
				new Vector2 (0, trackScroll.scrollAmount);
		}

		void SpinWheel(WheelSpinItem spinItem)
		{
			// Converts speed to this wheel's RPM, then to degrees per second using 360/60. For
			// example, a speed of 2π with radius 1 gives 60 RPM, which is 360 degrees per second,
			// then multiplied by deltaTime.
			float _movementScalar = CalcRPM (spinItem.wheelRadius, _speed) * trackScroll.scrollScale * wheelScrollScale * 360.0f * Time.deltaTime / 60.0f;	
			_movementScalar *= spinItem.sizeScale * spinItem.spinScale;			
			spinItem.spinningTransform.Rotate (spinItem.axis, _movementScalar, Space.Self);
		}

		void CalculateRPM()
		{
			// Divides speed by the circumference of trackScroll's radius. maxRPM is just the
			// absolute value of the current RPM.
			float rotationsPerSecond = _speed / (trackScroll.radius * Mathf.PI * 2);
			rpm = 60 * rotationsPerSecond;
			maxRPM = Mathf.Abs (rpm);
		}

		float CalcRPM(float radius, float speed)
		{
			float rotationsPerSecond = speed / (radius * Mathf.PI * 2); 
			var rpm = rotationsPerSecond * 60;
			return rpm;
		}
	}

	[System.Serializable]
	public sealed class WheelSpinItem
	{
	    public Transform spinningTransform;
	    public Transform wheelObj;
		public float radius = 1f;
	    public float spinScale = 1f;
	    [System.NonSerialized]
	    public float sizeScale = 1;
		[System.NonSerialized]
		public float wheelRadius = 1;
		public Vector3 axis = Vector3.right;
		
		/// <summary>
		/// sizeScale is the ratio of the collider's radius to the authored radius. When radius is 0
		/// or less, sizeScale keeps its previous value, which starts at 1.
		/// </summary>
		public void InitSpinning(float newRadius)
		{
			wheelRadius = newRadius;
            if( radius > 0 )
			    sizeScale = (wheelRadius) / radius;
		}
	}
}
