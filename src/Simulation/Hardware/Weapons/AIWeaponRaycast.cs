using UnityEngine;

namespace Simulation.Hardware.Weapons
{
    /// <summary>
    /// Where a bot's weapons aim.
    /// </summary>
    public sealed class AIWeaponRaycast
    {
        public Vector3 aimPoint { get; set; }
    }
}
