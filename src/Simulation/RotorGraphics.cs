using UnityEngine;

namespace Simulation
{
    /// <summary>
    /// A rotor's model: the rotor transform it is drawn on.
    /// </summary>
    [System.Serializable]
    public sealed class RotorGraphics
    {
        private Transform _rotor;

        public void InitialiseRotorGraphics(Transform rotor)
        {
            _rotor = rotor;
        }
    }
}
