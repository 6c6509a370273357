/// <summary>
/// What a saved thumbnail version answers: that it was saved.
/// </summary>
internal sealed class ThumbnailVersionResult
{
}
