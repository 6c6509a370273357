/// <summary>
/// The layout of the per-face palette texture.
/// </summary>
internal static class fb
{
    /// <summary>
    /// The pixels a cube takes in the per-face texture: one a face slot (see CubeFace).
    /// </summary>
    public static int ejw()
    {
        return 7;
    }
}
