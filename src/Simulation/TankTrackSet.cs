using UnityEngine;

namespace Simulation
{
    /// <summary>
    /// The tracks of another player's robot, whose body follows that player's updates: the tracks do not drive it. Each
    /// frame their torque and brake go back to none, as the last update leaves them; each physics step their wheels are
    /// steered about the point the body turned around since the step before, and their rpm is read.
    /// </summary>
    internal sealed class TankTrackSet
    {
        private readonly Rigidbody _body;
        private readonly CubeTankTrack[] _tracks;
        private Vector3 _lastPosition;
        private Quaternion _lastRotation;

        public TankTrackSet(Rigidbody body, CubeTankTrack[] tracks)
        {
            _body = body;
            _tracks = tracks;
            _lastPosition = body.position;
            _lastRotation = body.rotation;
        }

        public void RewindToLastUpdate()
        {
            for (int i = 0; i < _tracks.Length; i++)
            {
                _tracks[i].SetTorque(0f, 0f, 0f, _body);
            }
        }

        public void ReconcilePhysicsStep()
        {
            float step = Time.fixedDeltaTime;
            Transform body = _body.transform;
            float forwardSpeed = Vector3.Dot(body.position - _lastPosition, body.forward) / step;
            float turnRate = Vector3.SignedAngle(_lastRotation * Vector3.forward, body.forward, body.up) * Mathf.Deg2Rad / step;
            _lastPosition = body.position;
            _lastRotation = body.rotation;
            for (int i = 0; i < _tracks.Length; i++)
            {
                CubeTankTrack track = _tracks[i];
                if (Mathf.Abs(turnRate) > 0.01f)
                {
                    // Turning at w rad/s while moving at v m/s goes round a point v / w to the side.
                    track.SteerAboutPoint(forwardSpeed / turnRate, _body, 0f, forwardSpeed, 1f);
                }
                else
                {
                    track.ReduceSteering(1f);
                }
                track.CalculateRPM();
                track.UpdateLoad();
            }
        }
    }
}
