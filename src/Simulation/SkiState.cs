using UnityEngine;

namespace Simulation
{
    /// <summary>
    /// A ski's wheel collider and what its manager keeps for it: whether it is grounded and its steer angle, which the
    /// wheel collider follows.
    /// </summary>
    internal sealed class SkiState
    {
        public WheelCollider wheelCollider;

        private float _steerAngle;

        public bool isGrounded { get; set; }

        public float steerAngle
        {
            get { return _steerAngle; }
        }

        public void initialiseSkiFriction(WheelFrictionCurve forwardFriction, WheelFrictionCurve sidewaysFriction)
        {
            wheelCollider.forwardFriction = forwardFriction;
            wheelCollider.sidewaysFriction = sidewaysFriction;
        }

        public void SetSteerAngle(float angle)
        {
            _steerAngle = angle;
            if (wheelCollider != null)
            {
                wheelCollider.steerAngle = angle;
            }
        }

        /// <summary>
        /// The forward input turns the ski's wheel with that torque.
        /// </summary>
        public void ApplyForwardInput(float forwardInput)
        {
            if (wheelCollider != null)
            {
                wheelCollider.motorTorque = forwardInput;
            }
        }

        /// <summary>
        /// Grounded and slipping sideways past the point of most grip.
        /// </summary>
        public bool IsSlidingOnSide()
        {
            WheelHit hit;
            return isGrounded && wheelCollider != null && wheelCollider.GetGroundHit(out hit)
                && Mathf.Abs(hit.sidewaysSlip) > wheelCollider.sidewaysFriction.extremumSlip;
        }
    }
}
