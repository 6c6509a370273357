/// <summary>
/// The chat's private messages.
/// </summary>
internal abstract class WhisperService
{
    public abstract void Send(WhisperMessage message);
}
