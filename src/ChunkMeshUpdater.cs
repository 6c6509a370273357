using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Kept on a robot whose cubes were merged into palette meshes: the combined object, each cube's
/// mesh instances by cell key and the texture sets by combined mesh.
/// </summary>
internal sealed class ChunkMeshUpdater : MonoBehaviour
{
    public GameObject chunkCombined;
    public Dictionary<int, List<PaletteMeshBuilder.MeshInstance>> chunkFaces;
    public Dictionary<int, PaletteMeshBuilder.ChunkTextureSet> chunkTextures;
}
