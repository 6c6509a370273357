/// <summary>
/// What a pending request is for.
/// </summary>
internal sealed class RequestTarget
{
}
