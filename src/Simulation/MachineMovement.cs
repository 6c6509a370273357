using System.Collections.Generic;
using Svelto.Ticker;
using UnityEngine;

namespace Simulation
{
    /// <summary>
    /// Starts a robot's movement once it is in the world: makes the wheel colliders of its parts' wheel entries, gives
    /// the robot its own control and, for each kind of movement part it has, the drive that turns the control into the
    /// parts' forces; another player's robot (remote) gets the managers that show its parts moving instead. A robot
    /// built from cubes is dropped onto its parts from the height its builder gives.
    /// </summary>
    internal sealed class MachineMovement : MonoBehaviour
    {
        public bool remote;
        public float dropHeight;

        /// <summary>
        /// Whether the robot has movement parts: wheel entries (wheels, tracks, skis), legs or a rotor.
        /// </summary>
        public static bool Moves(GameObject root)
        {
            return root.GetComponentInChildren<IWheelColliderComponent>() != null || root.GetComponentInChildren<CubeMechLeg>() != null
                || root.GetComponentInChildren<CubeLeg>() != null || root.GetComponentInChildren<CubeRotor>() != null;
        }

        void Start()
        {
            transform.position += Vector3.up * dropHeight;
            ActivateWheels();
            MachineControl control = GetComponent<MachineControl>() ?? gameObject.AddComponent<MachineControl>();
            Rigidbody body = GetComponent<Rigidbody>();
            var ticker = new UnityTicker();
            if (remote)
            {
                foreach (IRemoteMultiplayer part in GetComponentsInChildren<IRemoteMultiplayer>(true))
                {
                    part.isRemotePlayer = true;
                }
                new TankTrackRemoteManager().InitialiseMachineTankTracks(body, ticker);
                new SkiRemoteManager().InitialiseMachineSkis(body, ticker);
                return;
            }
            Drive<CubeMechLeg, LegsDriver>();
            Drive<CubeLeg, CubeLegsDriver>();
            Drive<CubeTankTrack, TrackDriver>();
            Drive<CubeWheel, WheelDriver>();
            new SkiManager().InitialiseMachineSkis(body, control, ticker);
        }

        private void Drive<TPart, TDriver>() where TPart : Component where TDriver : Component
        {
            if (GetComponentInChildren<TPart>() != null)
            {
                gameObject.AddComponent<TDriver>();
            }
        }

        /// <summary>
        /// Gives each wheel entry of the robot's parts its wheel collider, on the entry's own object, and tells the parts
        /// that take it.
        /// </summary>
        private void ActivateWheels()
        {
            var told = new HashSet<IWheelColliderInfo>();
            foreach (IWheelColliderComponent creator in GetComponentsInChildren<IWheelColliderComponent>(true))
            {
                foreach (WheelColliderData data in creator.wheelData)
                {
                    WheelCollider wheel = data.wheelObj.gameObject.AddComponent<WheelCollider>();
                    wheel.radius = data.radius;
                    wheel.mass = data.mass;
                    wheel.wheelDampingRate = data.wheelDampingRate;
                    wheel.suspensionDistance = data.suspensionDistance;
                    wheel.center = data.centerOffset;
                    data.wheelCollider = wheel;
                    told.UnionWith(data.wheelColliderInfo);
                }
            }
            foreach (IWheelColliderInfo info in told)
            {
                info.WheelColliderActivated();
            }
        }
    }
}
