/// <summary>
/// The players this player blocks.
/// </summary>
internal abstract class BlockList
{
    public abstract bool IsBlocked(string playerName);
}
