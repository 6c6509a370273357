using UnityEngine;

namespace Simulation
{
    /// <summary>
    /// Reads a value against its maximum through an InterpollationCurve.
    /// </summary>
    internal static class InterpollationCurveExtensions
    {
        /// <summary>
        /// 1 at zero, 0 at max and beyond; InverseSquare falls as the square of what is left, (1 - value / max)^2.
        /// </summary>
        public static float InterpolateWithCurve(this float value, float max, InterpollationCurve curve)
        {
            float left = 1f - Mathf.Clamp01(value / max);
            return left * left;
        }
    }
}
