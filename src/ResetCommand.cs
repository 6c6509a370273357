using Svelto.Command;
using Svelto.IoC;

/// <summary>
/// Command that runs the injected GameResetter.
/// </summary>
sealed class ResetCommand : ICommand
{
    [Inject] internal GameResetter Resetter { private get; set; }

    public void Execute()
    {
        Resetter.Reset();
    }
}
