using System;
using PlayerIOClient;
using Svelto.ServiceLayer;

/// <summary>
/// Server request for the first-battle flag, answered from FirstBattleFlag.pbi once it holds a
/// value.
/// </summary>
internal sealed class GetIsFirstBattleRequest : ServiceRequestBase, IAnswerOnComplete<FirstBattleResult>, IBattleFlagRequest
{
	public GetIsFirstBattleRequest()
		: base(ErrorCode2.GET_IS_FIRST_BATTLE, 0)
	{
	}

	protected override Message BuildRequestMessage()
	{
		Message result = Message.Create("GetIsFirstBattle");
		return result;
	}

	public override void Execute()
	{
		bool? isFirstBattle = FirstBattleFlag.pbi;
		// Only an unknown flag goes to the server; a known one is answered without a round trip.
		if (!isFirstBattle.HasValue)
		{
			base.Execute();
			return;
		}
		// Assumes an answer with succeed was set; unlike the reply path this one has no null
		// checks.
		IServiceAnswer<FirstBattleResult> serviceAnswer = qqj as IServiceAnswer<FirstBattleResult>;
		Action<FirstBattleResult> succeed = serviceAnswer.succeed;
		FirstBattleResult result = new FirstBattleResult();
		bool? cachedFlag = FirstBattleFlag.pbi;
		result.poo(cachedFlag.Value);
		succeed(result);
	}

	protected override void HandleReply(Message reply)
	{
		Action<Message> applyReply = delegate(Message message)
		{
			IServiceAnswer<FirstBattleResult> serviceAnswer = qqj as IServiceAnswer<FirstBattleResult>;
			// Without an answer or success callback the reply is dropped and the cache is left
			// unchanged.
			if (serviceAnswer != null && serviceAnswer.succeed != null)
			{
				bool isFirst = message.GetBoolean(0);
				FirstBattleFlag.pbi = isFirst;
				serviceAnswer.succeed(new FirstBattleResult().poo(isFirst));
			}
		};
		// Deferred through qql so the base class decides when the reply is applied.
		qql = delegate
		{
			applyReply(reply);
		};
	}

	public void ResetFirstBattleFlag()
	{
		FirstBattleFlag.pbi = null;
	}

	public IServiceRequest SetAnswer(IServiceAnswer<FirstBattleResult> answer)
	{
		qqj = answer;
		return this;
	}
}
