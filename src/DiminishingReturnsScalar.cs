/// <summary>
/// A scale that grows less with each addition.
/// </summary>
[System.Serializable]
public sealed class DiminishingReturnsScalar
{
}
