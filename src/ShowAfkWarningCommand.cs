using Svelto.Command;
using Svelto.IoC;

/// <summary>
/// Warns the player who was away from the keyboard while queued; once the warning is read, the
/// player registers again.
/// </summary>
internal sealed class ShowAfkWarningCommand : ICommand
{
    [Inject]
    internal LobbyRegistration Registration { private get; set; }

    public void Execute()
    {
        Localizer<LocalizedKey> texts = Localizer<LocalizedKey>.GetInstance();
        ErrorWindow.ShowErrorWindow(new GenericErrorData(texts.GetTitle(ErrorCode2.HAX_AFK), texts.GetBody(ErrorCode2.HAX_AFK), null, Registration.RequestRegistration), null, false);
    }
}
