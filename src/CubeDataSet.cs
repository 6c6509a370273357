using System.Collections.Generic;

/// <summary>
/// The tier table, one entry a tier in each list: ratings, costs, cube counts, names and the last
/// column.
/// </summary>
internal sealed class CubeDataSet
{
    public readonly List<float> tierRatings;
    public readonly List<uint> tierCosts;
    public readonly List<uint> tierNumCubes;
    public readonly List<string> tierNames;
    public readonly List<uint> tierExtras;

    public CubeDataSet(List<float> tierRatings, List<uint> tierCosts, List<uint> tierNumCubes, List<string> tierNames, List<uint> tierExtras)
    {
        this.tierRatings = tierRatings;
        this.tierCosts = tierCosts;
        this.tierNumCubes = tierNumCubes;
        this.tierNames = tierNames;
        this.tierExtras = tierExtras;
    }
}
