using System.IO;

/// <summary>
/// The player's input as sent to the game server: the player id (4 bytes), then the movement
/// (two floats and three flags) and the latched button flag, a byte each flag.
/// </summary>
internal sealed class PlayerInputMessage : SerializableBase
{
    private readonly int _playerId;
    private readonly PlayerInputMovement _movement;
    private readonly PlayerInputButtonFlag _button;

    public PlayerInputMessage(int playerId, PlayerInputMovement movement, PlayerInputButtonFlag button)
    {
        _playerId = playerId;
        _movement = movement;
        _button = button;
    }

    public PlayerInputMessage(byte[] bytes)
    {
        using (var reader = new BinaryReader(new MemoryStream(bytes)))
        {
            _playerId = reader.ReadInt32();
            _movement = new PlayerInputMovement(reader);
            _button = new PlayerInputButtonFlag(reader.ReadBoolean());
        }
    }

    public PlayerInputMovement Movement
    {
        get { return _movement; }
    }

    public override byte[] Serialize()
    {
        var stream = new MemoryStream();
        using (var writer = new BinaryWriter(stream))
        {
            writer.Write(_playerId);
            _movement.Write(writer);
            _button.Write(writer);
        }
        return stream.ToArray();
    }
}
