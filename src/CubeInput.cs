using UnityEngine;

/// <summary>
/// Marks a cube that takes the robot's movement input.
/// </summary>
internal sealed class CubeInput : MonoBehaviour
{
}
