using System;
using PlayerIOClient;
using Svelto.ServiceLayer;

/// <summary>
/// Asks the server whether this is the player's first battle, caching the answer in
/// FirstBattleFlag.isFirstBattle so later requests skip the round trip.
/// </summary>
internal sealed class GetIsFirstBattleRequest : ServiceRequestBase, IAnswerOnComplete<FirstBattleResult>, IBattleFlagRequest
{
    public GetIsFirstBattleRequest() : base(ErrorCode2.GET_IS_FIRST_BATTLE, 0)
    {
    }

    protected override Message BuildRequestMessage()
    {
        return Message.Create("GetIsFirstBattle");
    }

    public override void Execute()
    {
        bool? isFirstBattle = FirstBattleFlag.isFirstBattle;
        // A null cache means no answer is known yet, so only then does the request go to the
        // server.
        if (isFirstBattle == null)
        {
            base.Execute();
        }
        else
        {
            // The cached path answers synchronously and assumes SetAnswer was called with an
            // answer whose succeed is set; unlike the reply path it has no null checks.
            IServiceAnswer<FirstBattleResult> serviceAnswer = answer as IServiceAnswer<FirstBattleResult>;
            Action<FirstBattleResult> succeed = serviceAnswer.succeed;
            FirstBattleResult result = new FirstBattleResult();
            result.SetIsFirstBattle(FirstBattleFlag.isFirstBattle.Value);
            succeed(result);
        }
    }

    protected override void HandleResponse(Message reply)
    {
        // The reply is applied later through onSuccess, not at once, so the cache and callback
        // change only when the base class runs it. Without an answer or success callback the reply
        // is dropped and the cache is left unchanged.
        Action<Message> applyReply = delegate (Message message) {
            IServiceAnswer<FirstBattleResult> serviceAnswer = answer as IServiceAnswer<FirstBattleResult>;
            if (serviceAnswer != null)
            {
                if (serviceAnswer.succeed != null)
                {
                    bool booleanValue = message.GetBoolean(0);
                    // Storing the flag here is what lets later Execute calls answer without a
                    // server call.
                    FirstBattleFlag.isFirstBattle = booleanValue;
                    serviceAnswer.succeed(new FirstBattleResult().SetIsFirstBattle(booleanValue));
                }
            }
        };
        onSuccess = delegate {
            applyReply(reply);
        };
    }

    public void ResetFirstBattleFlag()
    {
        // Clearing the cache forces the next Execute to ask the server again.
        FirstBattleFlag.isFirstBattle = null;
    }

    public IServiceRequest SetAnswer(IServiceAnswer<FirstBattleResult> answer)
    {
        this.answer = answer;
        return this;
    }
}
