using Fabric;
using Svelto.Command;

/// <summary>
/// Plays a Fabric sound event.
/// </summary>
internal sealed class PlayAudioCommand : ICommand
{
    private string _eventName;

    public ICommand Inject(string eventName)
    {
        _eventName = eventName;
        return this;
    }

    public void Execute()
    {
        EventManager.Instance.PostEvent(_eventName, EventAction.PlaySound);
    }
}
