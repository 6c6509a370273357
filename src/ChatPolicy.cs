using System;

/// <summary>
/// The chat's rules on friends' tabs: three slots, each holding the friend whose chat it shows, or
/// none.
/// </summary>
internal class ChatPolicy
{
    private readonly string[] _friendSlots = new string[3];

    public bool[] GetFriendTabStates()
    {
        return Array.ConvertAll(_friendSlots, friend => friend != null);
    }

    /// <summary>
    /// -1 for a friend in no slot.
    /// </summary>
    public int GetFriendSlot(string friendName)
    {
        return Array.IndexOf(_friendSlots, friendName);
    }

    public string GetFriendName(int slot)
    {
        return _friendSlots[slot];
    }

    public bool IsFriendSlotOpen(int slot)
    {
        return _friendSlots[slot] != null;
    }

    /// <summary>
    /// What went wrong with a friend chat.
    /// </summary>
    internal enum FriendChatError
    {
    }
}
