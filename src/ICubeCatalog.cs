/// <summary>
/// The cube types a robot can be built from.
/// </summary>
internal interface ICubeCatalog
{
    CubeTypeData CubeTypeDataOf(CubeTypeID id);
}
