using UnityEngine;

namespace Simulation
{
    /// <summary>
    /// The track engine: forward gives both tracks torque, turning drives them against each other and steers their
    /// wheels about the robot's centre, no input brakes; a track at its top rpm gets no more torque. Each step the
    /// tracks' rpm, friction (by their rpm ratio) and load are brought up to date; the load is read at each track's
    /// middle wheel.
    /// </summary>
    internal sealed class TrackDriver : MonoBehaviour
    {
        private MachineControl _control;
        private Rigidbody _body;
        private CubeTankTrack[] _tracks;

        void Start()
        {
            _control = GetComponent<MachineControl>();
            _body = GetComponent<Rigidbody>();
            _tracks = GetComponentsInChildren<CubeTankTrack>();
            foreach (CubeTankTrack track in _tracks)
            {
                WheelCollider[] wheels = track.GetComponentsInChildren<WheelCollider>();
                track.centerCollider = wheels[wheels.Length / 2];
            }
        }

        void FixedUpdate()
        {
            float speed = Vector3.Dot(_body.velocity, transform.forward);
            foreach (CubeTankTrack track in _tracks)
            {
                float side = transform.InverseTransformPoint(track.transform.position).x < _body.centerOfMass.x ? 1f : -1f;
                float drive = Mathf.Clamp(_control.forwardAxis + _control.horizontalAxis * side, -1f, 1f);
                bool atTop = track.GetRpmRatio() >= 1f && track.GetAverageRpm() * drive > 0f;
                track.SetTorque(atTop ? 0f : drive * track.maxTorque, drive == 0f ? track.motorizedBrakeTorque : 0f, 0f, _body);
                if (_control.horizontalAxis != 0f)
                {
                    track.SteerAboutPoint(0f, _body, 0f, speed, 1f);
                }
                else
                {
                    track.ReduceSteering(1f);
                }
                track.CalculateRPM();
                track.UpdateFriction(track.GetRpmRatio());
                track.UpdateLoad();
            }
        }
    }
}
