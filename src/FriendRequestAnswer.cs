using System.Collections.ObjectModel;

/// <summary>
/// What an ignore or un-ignore request reports: whether it was done (ijq), why not (ijr) and the
/// ignore list after it (ijs).
/// </summary>
internal sealed class FriendRequestAnswer
{
    public bool ijq;
    public string ijr;
    public ReadOnlyCollection<string> ijs;
}
