using Svelto.Context;
using Svelto.IoC;
using Svelto.ServiceLayer;

/// <summary>
/// The players this player blocks: the chat ignore list as the social server last sent it. The
/// chat commands ignore and unignore change it through the server and tell the outcome in the chat.
/// </summary>
internal class BlockList : IInjectionAware, IWaitForFrameworkDestruction
{
    private const string IgnoreCommand = "ignore";
    private const string UnignoreCommand = "unignore";

    [Inject] internal ChatChannelService Commands { private get; set; }
    [Inject] internal IServiceRequestFactory RequestFactory { private get; set; }
    [Inject] internal ChatControllerBase Chat { private get; set; }

    public bool IsBlocked(string playerName)
    {
        return FirstBattleFlag.chatIgnores != null && FirstBattleFlag.chatIgnores.Contains(playerName);
    }

    void IInjectionAware.OnDependenciesInjected()
    {
        Commands.RegisterCommand(IgnoreCommand, ChatChannelService.ChatChannelOptions.ChatScopeKind.Command, "/" + IgnoreCommand + " NAME", name => Change<IIgnoreUserRequest>(name, " is ignored"));
        Commands.RegisterCommand(UnignoreCommand, ChatChannelService.ChatChannelOptions.ChatScopeKind.Command, "/" + UnignoreCommand + " NAME", name => Change<IRequestMarker>(name, " is not ignored any more"));
    }

    void IWaitForFrameworkDestruction.OnFrameworkDestroyed()
    {
        Commands.UnregisterCommand(IgnoreCommand);
        Commands.UnregisterCommand(UnignoreCommand);
    }

    private bool Change<TRequest>(string name, string done) where TRequest : class, IServiceRequest<string>, IAnswerOnComplete<FriendRequestAnswer>
    {
        name = name.Trim();
        if (name.Length == 0)
        {
            return false;
        }
        RequestFactory.Create<TRequest, string>(name)
            .SetAnswer(new ServiceAnswer<FriendRequestAnswer>(answer => Chat.SendSystemMessage(answer.Succeeded ? name + done : answer.Reason),
                failure => Chat.SendSystemMessage(failure.errorBody)))
            .Execute();
        return true;
    }
}
