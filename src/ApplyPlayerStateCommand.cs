using Svelto.Command;
using Svelto.IoC;

/// <summary>
/// Applies the primary and then the secondary player state from the injected dependency.
/// </summary>
internal sealed class ApplyPlayerStateCommand : ICommand, IInjectableCommand
{
	private PlayerStateDependency _dependency;

	[Inject]
	internal PlayerStateService CommandHandler
	{
		private get;
		set;
	}

	public ICommand Inject(object dependency)
	{
		// A dependency of another type becomes null and Execute then throws.
		_dependency = dependency as PlayerStateDependency;
		return this;
	}

	public void Execute()
	{
		CommandHandler.SetPrimaryState(_dependency.GetPrimaryState());
		CommandHandler.SetSecondaryState(_dependency.GetSecondaryState());
	}
}
