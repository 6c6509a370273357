/// <summary>
/// The quality levels the server suggests: the preferred one and the lowest.
/// </summary>
internal sealed class QualityConfigResponse
{
    public int Value1;
    public int Value2;
}
