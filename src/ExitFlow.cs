using Svelto.IoC;

/// <summary>
/// Leaves the battle from the exit dialog: the battle is quit as a loss.
/// </summary>
internal sealed class ExitFlow
{
    [Inject]
    public IObjectBuilder CommandFactory { private get; set; }

    public void Exit()
    {
        CommandFactory.Build<QuitBattleCommand>().Inject(new QuitBattleDependency { LeftEarly = true }).Execute();
    }
}
