using System.Collections.Generic;

namespace Simulation
{
    /// <summary>
    /// The rotors on screen registered for their events.
    /// </summary>
    internal sealed class VisibilityRegistry
    {
        private readonly HashSet<CubeRotor> _rotors = new HashSet<CubeRotor>();

        /// <summary>
        /// False when the rotor was registered already.
        /// </summary>
        public bool RegisterSelf(CubeRotor rotor)
        {
            return _rotors.Add(rotor);
        }

        public void UnregisterSelf(CubeRotor rotor)
        {
            _rotors.Remove(rotor);
        }
    }
}
