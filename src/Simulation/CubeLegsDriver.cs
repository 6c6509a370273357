using UnityEngine;

namespace Simulation
{
    /// <summary>
    /// The leg engine of a robot on leg cubes: makes the robot's leg controller and updates its legs and then the body
    /// each physics step.
    /// </summary>
    internal sealed class CubeLegsDriver : MonoBehaviour
    {
        private CubeLegController2 _controller;

        void Start()
        {
            _controller = new CubeLegController2(gameObject);
            _controller.SetMachineControl(GetComponent<MachineControl>());
            foreach (CubeLeg leg in GetComponentsInChildren<CubeLeg>())
            {
                _controller.AddLeg(leg);
            }
        }

        void FixedUpdate()
        {
            _controller.UpdateLegs(Time.fixedDeltaTime);
            _controller.UpdateLegPhysics(Time.fixedDeltaTime);
        }
    }
}
