using System.Text;

/// <summary>
/// A friend in the player's friend list. On the wire (Photon custom type 0) it is its name in
/// UTF-8.
/// </summary>
internal sealed class FriendEntry
{
    private string _name;

    public FriendEntry(string name)
    {
        _name = name;
    }

    public string GetName()
    {
        return _name;
    }

    public static byte[] Serialize(object entry)
    {
        return Encoding.UTF8.GetBytes(((FriendEntry)entry)._name);
    }

    public static object Deserialize(byte[] data)
    {
        return new FriendEntry(Encoding.UTF8.GetString(data));
    }
}
