using UnityEngine;

/// <summary>
/// The combined mesh a cube's faces were merged into: its cube count and its renderer.
/// </summary>
internal sealed class CombinedChunkMesh
{
    public readonly int cubeCount;
    public readonly MeshRenderer renderer;

    public CombinedChunkMesh(int cubeCount, MeshRenderer renderer)
    {
        this.cubeCount = cubeCount;
        this.renderer = renderer;
    }
}
