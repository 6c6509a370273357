using System.Collections.ObjectModel;

/// <summary>
/// What an ignore or un-ignore request reports: whether it was done, why not and the ignore list
/// after it.
/// </summary>
internal sealed class FriendRequestAnswer
{
    public bool Succeeded;
    public string Reason;
    public ReadOnlyCollection<string> IgnoreList;
}
