using UnityEngine;

/// <summary>
/// The grid cell of the cube whose object holds it.
/// </summary>
internal sealed class CubeGridLocation : MonoBehaviour
{
    public Byte3 gridLocation;
}
