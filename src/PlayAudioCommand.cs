using Svelto.Command;

/// <summary>
/// Plays a sound event.
/// </summary>
internal abstract class PlayAudioCommand
{
    public abstract ICommand Inject(string eventName);
}
