/// <summary>
/// The cubes the depot sells and their prices.
/// </summary>
internal interface ICubeDepotData
{
    bool IsCubeInDepot(CubeTypeID cubeType, bool includeLocked);

    Balance GetDepotData(CubeTypeID cubeType);
}
