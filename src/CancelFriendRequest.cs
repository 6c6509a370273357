internal sealed class CancelFriendRequest : PhotonRequestBase, Svelto.ServiceLayer.IAnswerOnComplete<System.Collections.Generic.IList<FriendEntry>>, Svelto.ServiceLayer.IServiceRequest<string>, IFriendOperation, Svelto.ServiceLayer.IServiceRequest {
    private string friendName;

    public CancelFriendRequest() : base(ResponseCodes.CANCEL_FRIEND_FAILED, 0) {
    }
    protected override byte GetOperationCode() {
        return 5;
    }
    protected override ExitGames.Client.Photon.OperationRequest CreateOperationRequest() {
        ExitGames.Client.Photon.OperationRequest operationRequest = new ExitGames.Client.Photon.OperationRequest();
        operationRequest.OperationCode = this.GetOperationCode();
        System.Collections.Generic.Dictionary<byte, object> dictionary = new System.Collections.Generic.Dictionary<byte, object>();
        dictionary[(byte) 1] = this.friendName;
        operationRequest.Parameters = dictionary;
        return operationRequest;
    }
    protected override void HandleResponse(ExitGames.Client.Photon.OperationResponse operationResponse) {
        // The cast yields null if the answer was set with another type, and succeed would then
        // throw.
        Svelto.ServiceLayer.IServiceAnswer<System.Collections.Generic.IList<FriendEntry>> serviceAnswer = this.answer as Svelto.ServiceLayer.IServiceAnswer<System.Collections.Generic.IList<FriendEntry>>;
        // Removes the local cached entry by name match, then returns a read-only view of the
        // cache. A name with no match still reports success.
        FriendEntry friend = FriendCache.friends.Find(delegate (FriendEntry f) {
            return f.GetName() == this.friendName;
        });
        if (friend != null) {
            FriendCache.friends.Remove(friend);
        }
        serviceAnswer.succeed(FriendCache.friends.AsReadOnly());
    }
    public void Inject(string friendName) {
        this.friendName = friendName;
    }
    public Svelto.ServiceLayer.IServiceRequest SetAnswer(Svelto.ServiceLayer.IServiceAnswer<System.Collections.Generic.IList<FriendEntry>> answer) {
        this.answer = answer;
        return this;
    }
}
