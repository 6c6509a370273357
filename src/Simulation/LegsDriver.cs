using UnityEngine;

namespace Simulation
{
    /// <summary>
    /// The leg engine of a robot on mech legs: makes the robot's leg controller and steps and updates its legs each
    /// physics step.
    /// </summary>
    internal sealed class LegsDriver : MonoBehaviour
    {
        private MechLegController _controller;

        void Start()
        {
            var machines = new TargetEntryCache();
            machines.Put(TargetType.Player, 1, new PlayerMachineSet());
            _controller = new MechLegController(gameObject, machines, GetComponent<MachineControl>(), 1);
            foreach (CubeMechLeg leg in GetComponentsInChildren<CubeMechLeg>())
            {
                _controller.AddLeg(leg);
            }
        }

        void FixedUpdate()
        {
            _controller.StepLegs(Time.fixedDeltaTime);
            _controller.UpdateLegs(Time.fixedDeltaTime);
        }
    }
}
