/// <summary>
/// What a pending request does.
/// </summary>
internal enum RequestKind
{
    Update
}
