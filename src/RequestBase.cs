/// <summary>
/// The base of pending requests.
/// </summary>
internal abstract class RequestBase
{
    public abstract RequestKind GetRequestKind();
}
