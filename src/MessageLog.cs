/// <summary>
/// The chat's log of requests and errors.
/// </summary>
internal abstract class MessageLog
{
    public abstract void Add(string entry);
}
