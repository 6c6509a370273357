using UnityEngine;

/// <summary>
/// Marks the root object of one cube of a robot.
/// </summary>
internal sealed class CubeInstance : MonoBehaviour
{
}
