/// <summary>
/// Removes a user from the ignore list on the server and the local list. The user name must be
/// injected before executing.
/// </summary>
internal sealed class UnignoreUserRequest : UserRequestBase, Svelto.ServiceLayer.IServiceRequest<string>, Svelto.ServiceLayer.IAnswerOnComplete<FriendRequestAnswer>, IRequestMarker, Svelto.ServiceLayer.IServiceRequest {
	private string userName;
	public UnignoreUserRequest() : base(SocialOperationCode.UNIGNORE_USER, 0) {
	}
	protected override byte GetOperationCode() {
		// Sends operation 12 with the user name under key 8.
		return 12;
	}
	protected override ExitGames.Client.Photon.OperationRequest CreateOperationRequest() {
		ExitGames.Client.Photon.OperationRequest operationRequest = new ExitGames.Client.Photon.OperationRequest();
		operationRequest.OperationCode = this.GetOperationCode();
		System.Collections.Generic.Dictionary<byte, object> dictionary = new System.Collections.Generic.Dictionary<byte, object>();
		dictionary.Add(8, this.userName);
		operationRequest.Parameters = dictionary;
		return operationRequest;
	}
	protected override void HandleResponse(ExitGames.Client.Photon.OperationResponse response) {
		// Success is read from key 17, and the error text from key 2 on failure.
		bool success = (bool)((System.Collections.Generic.Dictionary<byte, object>)response.Parameters)[17];
		FriendRequestAnswer result;
		if (success) {
			// The local list is only updated after the server confirms success.
			FirstBattleFlag.chatIgnores.Remove(this.userName);
			result = new FriendRequestAnswer();
			result.Succeeded = true;
			result.Reason = null;
			// The answer carries a read-only view of the live list, which later changes will be
			// visible through.
			result.IgnoreList = FirstBattleFlag.chatIgnores.AsReadOnly();
		} else {
			string msg = (string)((System.Collections.Generic.Dictionary<byte, object>)response.Parameters)[2];
			result = new FriendRequestAnswer();
			result.Succeeded = false;
			result.Reason = msg;
			result.IgnoreList = null;
		}
		Svelto.ServiceLayer.IServiceAnswer<FriendRequestAnswer> serviceAnswer = this.answer as Svelto.ServiceLayer.IServiceAnswer<FriendRequestAnswer>;
		if (serviceAnswer != null && serviceAnswer.succeed != null) {
			serviceAnswer.succeed(result);
		}
	}
	public void Inject(string userName) {
		this.userName = userName;
	}
	public Svelto.ServiceLayer.IServiceRequest SetAnswer(Svelto.ServiceLayer.IServiceAnswer<FriendRequestAnswer> answer) {
		this.answer = answer;
		return this;
	}
}
