/// <summary>
/// A report of a shop robot: its id and the reporter's message.
/// </summary>
internal sealed class ShopItemReport
{
    public uint itemId;
    public string message;
}
