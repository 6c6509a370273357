/// <summary>
/// The chat's rules on friends' tabs.
/// </summary>
internal abstract class ChatPolicy
{
    public abstract bool[] GetFriendTabStates();

    public abstract int GetFriendSlot(string friendName);

    public abstract string GetFriendName(int slot);

    public abstract bool IsFriendSlotOpen(int slot);
}
