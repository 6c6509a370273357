/// <summary>
/// A friend in the player's friend list.
/// </summary>
internal sealed class FriendEntry
{
    private string _name;

    public string GetName()
    {
        return _name;
    }
}
