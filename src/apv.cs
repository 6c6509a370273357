/// <summary>
/// A report of a shop robot: its id and the reporter's message.
/// </summary>
internal sealed class apv
{
    public uint qvp;
    public string qvq;
}
