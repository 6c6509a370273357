using Simulation;
using Svelto.Command;
using Svelto.IoC;

/// <summary>
/// Ends the current battle as a loss. Expects Inject to receive a QuitBattleDependency before Execute runs.
/// </summary>
internal sealed class QuitBattleCommand : ICommand, IInjectableCommand
{
	public ICommand Inject(object param)
	{
		// A param that is not a QuitBattleDependency leaves quitData null, so Execute would then throw when reading
		// LeftEarly.
		quitData = param as QuitBattleDependency;
		return this;
	}

	public void Execute()
	{
		// The lost result is set before the legs call and the quit request, so it is already
		// recorded when the follow-up command runs.
		this.GameState.SetResult(GameStateResult.Lost);
		this.MechLegs.Stop();
		this.QuitHandler.Quit(quitData.LeftEarly, delegate()
		{
			this.CommandFactory.Build<LeaveBattleCommand>().Execute();
		});
	}

	[Inject]
	public IObjectBuilder CommandFactory { private get { return commandFactory; } set { commandFactory = value; } }

	[Inject]
	public QuitHandler QuitHandler { private get { return quitHandler; } set { quitHandler = value; } }

	[Inject]
	internal ICubeMechLegs MechLegs { private get { return mechLegs; } set { mechLegs = value; } }

	[Inject]
	public GameStateFlags GameState { private get { return gameState; } set { gameState = value; } }

	private QuitBattleDependency quitData;

	private IObjectBuilder commandFactory;

	private QuitHandler quitHandler;

	private ICubeMechLegs mechLegs;

	private GameStateFlags gameState;
}
