/// <summary>
/// Sends a friend chat failure report. Inject copies the friend and the error from a
/// FriendChatFailure, and CreateOperationRequest packs them under parameter keys 8 and 17 with
/// operation code 9. HandleResponse calls the succeed callback of the inherited answer only when
/// that answer is a non-generic IServiceAnswer with one set.
/// </summary>
internal sealed class FriendChatFailedRequest : UserRequestBase, Svelto.ServiceLayer.IServiceRequest<FriendChatFailure>, IFriendChatFailedRequest, Svelto.ServiceLayer.IServiceRequest
{
	private string chatTarget;

	private ChatPolicy.FriendChatError recordSet;

	public FriendChatFailedRequest() : base(SocialOperationCode.FRIEND_CHAT_FAILED, 0)
	{
	}

	protected override byte GetOperationCode()
	{
		return 9;
	}

	protected override ExitGames.Client.Photon.OperationRequest CreateOperationRequest()
	{
		ExitGames.Client.Photon.OperationRequest operationRequest = new ExitGames.Client.Photon.OperationRequest();
		operationRequest.OperationCode = this.GetOperationCode();
		System.Collections.Generic.Dictionary<byte, object> dictionary = new System.Collections.Generic.Dictionary<byte, object>();
		dictionary.Add(8, this.chatTarget);
		dictionary.Add(17, this.recordSet);
		operationRequest.Parameters = dictionary;
		return operationRequest;
	}

	protected override void HandleResponse(ExitGames.Client.Photon.OperationResponse operationResponse)
	{
		Svelto.ServiceLayer.IServiceAnswer serviceAnswer = this.answer as Svelto.ServiceLayer.IServiceAnswer;
		if (serviceAnswer != null && serviceAnswer.succeed != null)
		{
			serviceAnswer.succeed();
		}
	}

	/// <summary>
	/// Must run before the request is sent, or both parameters go out unset.
	/// </summary>
	public void Inject(FriendChatFailure info)
	{
		this.chatTarget = info.Friend;
		this.recordSet = info.Error;
	}
}
