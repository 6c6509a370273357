using System.Collections.ObjectModel;

/// <summary>
/// The friend list after a change: the friend it concerns and the friends left.
/// </summary>
internal sealed class FriendList
{
    public FriendList(string friendName, ReadOnlyCollection<FriendEntry> friends)
    {
        FriendName = friendName;
        Friends = friends;
    }

    public string FriendName { get; private set; }

    public ReadOnlyCollection<FriendEntry> Friends { get; private set; }
}
