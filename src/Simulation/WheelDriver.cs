using UnityEngine;

namespace Simulation
{
    /// <summary>
    /// The wheel engine: the wheels behind the robot's centre of mass are motorized and get the forward axis as their
    /// torque up to their top rpm, the ones ahead of it steer; with no forward input every wheel brakes.
    /// </summary>
    internal sealed class WheelDriver : MonoBehaviour
    {
        private const float SteerAngle = 25f;

        private MachineControl _control;
        private Rigidbody _body;
        private CubeWheel[] _wheels;

        void Start()
        {
            _control = GetComponent<MachineControl>();
            _body = GetComponent<Rigidbody>();
            _wheels = GetComponentsInChildren<CubeWheel>();
        }

        void FixedUpdate()
        {
            foreach (CubeWheel wheel in _wheels)
            {
                wheel.motorized = transform.InverseTransformPoint(wheel.transform.position).z <= _body.centerOfMass.z;
                bool atTop = Mathf.Abs(wheel.wheelCollider.rpm) >= wheel.maxRPM;
                wheel.wheelCollider.motorTorque = wheel.motorized && !atTop ? _control.forwardAxis * wheel.maxTorque : 0f;
                wheel.wheelCollider.brakeTorque = _control.forwardAxis == 0f ? wheel.maxTorque : 0f;
                wheel.wheelCollider.steerAngle = wheel.motorized ? 0f : _control.horizontalAxis * SteerAngle;
            }
        }
    }
}
