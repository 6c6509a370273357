using PlayerIOClient;

/// <summary>
/// Writes values into a PlayerIO message, each after the ones before.
/// </summary>
public sealed class PlayerIOMessageStream
{
    private readonly Message _message;

    public PlayerIOMessageStream(Message message, uint start)
    {
        _message = message;
    }

    public void WriteUInt(uint value)
    {
        _message.Add(value);
    }
}
