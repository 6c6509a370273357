using Svelto.Command;
using Svelto.IoC;

internal sealed class PlayerDamageCommand : ICommand, IInjectableCommand
{
    private AttackRequest _attackRequest;
    private DamageService _damageService;
    private ActorIndexer _actorIndexer;

    public PlayerDamageCommand()
    {
    }

    [Inject]
    public DamageService DamageHandler
    {
        private get
        {
            return _damageService;
        }
        set
        {
            _damageService = value;
        }
    }

    [Inject]
    public ActorIndexer Actors
    {
        private get
        {
            return _actorIndexer;
        }
        set
        {
            _actorIndexer = value;
        }
    }

    public ICommand Inject(object dependency)
    {
        _attackRequest = dependency as AttackRequest;
        return this;
    }

    public void Execute()
    {
        Actors.SetActorId(TargetType.Player, _attackRequest.Target, _attackRequest.Target * 2);
        DamageHandler.ApplyDamage(_attackRequest);
    }
}
