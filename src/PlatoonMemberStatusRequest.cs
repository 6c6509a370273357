using Svelto.ServiceLayer;

/// <summary>
/// Sends the status held by an injected PlatoonMemberStatus with operation code 17. On the
/// response it updates the local cache and answers with a copy of it.
/// </summary>
internal sealed class PlatoonMemberStatusRequest : PhotonRequestBase, Svelto.ServiceLayer.IAnswerOnComplete<MachineData>, Svelto.ServiceLayer.IServiceRequest<PlatoonMemberStatus>, IPlatoonMemberStatusRequest, Svelto.ServiceLayer.IServiceRequest
{
    PlatoonMemberStatus memberStatus;

    public PlatoonMemberStatusRequest() : base(ResponseCodes.SET_PLATOON_MEMBER_STATUS_FAILED, 0) { }

    protected override byte GetOperationCode() {
        return 17;
    }

    protected override void HandleResponse(ExitGames.Client.Photon.OperationResponse response) {
        // The cache is updated only when a response arrives, never when the request is sent.
        FriendCache.platoon.SetMemberStatus(memberStatus.Member, memberStatus.Status);
        ((IServiceAnswer<MachineData>)answer).succeed((MachineData)FriendCache.platoon.Clone());
    }

    protected override ExitGames.Client.Photon.OperationRequest CreateOperationRequest() {
        ExitGames.Client.Photon.OperationRequest request = new ExitGames.Client.Photon.OperationRequest
        {
            OperationCode = GetOperationCode(),
            Parameters = new System.Collections.Generic.Dictionary<byte, System.Object>()
        };
        // Only the Status field goes to the server. Member is used only when updating the local cache.
        request.Parameters[(byte)3] = memberStatus.Status;
        return request;
    }

    public void Inject(PlatoonMemberStatus status) {
        memberStatus = status;
    }

    public IServiceRequest SetAnswer(IServiceAnswer<MachineData> answer) {
        this.answer = answer;
        return this;
    }
}
