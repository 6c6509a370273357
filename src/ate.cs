using System.IO;

/// <summary>
/// The player's input as sent to the game server: the player id (4 bytes), then the movement
/// (two floats and three flags) and the latched button flag, a byte each flag.
/// </summary>
internal sealed class ate : SerializableBase
{
    private readonly int _playerId;
    private readonly bab _movement;
    private readonly fm _button;

    public ate(int playerId, bab movement, fm button)
    {
        _playerId = playerId;
        _movement = movement;
        _button = button;
    }

    public ate(byte[] bytes)
    {
        using (var reader = new BinaryReader(new MemoryStream(bytes)))
        {
            _playerId = reader.ReadInt32();
            _movement = new bab(reader);
            _button = new fm(reader.ReadBoolean());
        }
    }

    public bab Movement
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
