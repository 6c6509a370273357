using System.IO;

/// <summary>
/// The latched button flag of the player's input as sent.
/// </summary>
internal sealed class PlayerInputButtonFlag
{
    private readonly bool _flag;

    public PlayerInputButtonFlag(bool flag)
    {
        _flag = flag;
    }

    public void Write(BinaryWriter writer)
    {
        writer.Write(_flag);
    }
}
