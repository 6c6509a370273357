/// <summary>
/// The layout of the per-face palette texture.
/// </summary>
internal static class FaceTextureLayout
{
    /// <summary>
    /// The pixels a cube takes in the per-face texture: one a face slot (see CubeFace).
    /// </summary>
    public static int PixelsPerCube()
    {
        return 7;
    }
}
