/*
 * Fetches the chat ignore list and keeps it in the static FirstBattleFlag.chatIgnores, so once it
 * is filled, later executions answer from that list without calling the base Execute.
 */
using ExitGames.Client.Photon;
using Svelto.ServiceLayer;
using System.Collections.Generic;
using Utility;

internal sealed class GetChatIgnoresRequest : UserRequestBase, IGetChatIgnoresRequest, IAnswerOnComplete<IList<string>>, IServiceRequest
{
    public GetChatIgnoresRequest() : base(SocialOperationCode.GET_CHAT_IGNORES, 0) { }

    protected override byte GetOperationCode() => 10; // Operation code

    protected override OperationRequest CreateOperationRequest() => new OperationRequest
    {
        OperationCode = GetOperationCode()
    };

    protected override void HandleResponse(OperationResponse response)
    {
        // Parameter 18 is cast to string[] and copied into a new list; the answer then gets a
        // read-only view over that stored list itself.
        FirstBattleFlag.chatIgnores = new List<string>((string[]) response.Parameters[18]);
        (answer as IServiceAnswer<IList<string>>)?.succeed?.Invoke(FirstBattleFlag.chatIgnores.AsReadOnly());
    }

    public override void Execute()
    {
        // Answers from a read-only wrapper over a fresh copy, so later changes to the stored list
        // do not show through to this caller.
        if (FirstBattleFlag.chatIgnores != null)
        {
            (answer as IServiceAnswer<IList<string>>)?.succeed?.Invoke(new List<string>(FirstBattleFlag.chatIgnores).AsReadOnly());
            return;
        }

        base.Execute();
    }

    public IServiceRequest SetAnswer(IServiceAnswer<IList<string>> answer)
    {
        this.answer = answer;
        return this;
    }
}
