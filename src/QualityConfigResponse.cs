/// <summary>
/// The quality levels the server suggests: the preferred one and the lowest.
/// </summary>
internal sealed class QualityConfigResponse
{
    public int SuggestedLevel;
    public int MinimumLevel;
}
