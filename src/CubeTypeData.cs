/// <summary>
/// A catalog entry: the stored data of one cube type.
/// </summary>
internal sealed class CubeTypeData
{
    public PersistentCubeData cubeData;
}
