using System.Collections.Generic;
using ExitGames.Client.Photon;
using Svelto.ServiceLayer;

/// <summary>
/// Loads the player's platoon from the social server (operation 14: the platoon's id under key 1,
/// its leader under 17 and each member's status under 2, none of them when the player is in no
/// platoon) into the cache, and answers with a copy of it.
/// </summary>
internal sealed class LoadPlatoonRequest : PhotonRequestBase, IAnswerOnComplete<MachineData>, IServiceRequest
{
    public LoadPlatoonRequest() : base(ResponseCodes.GET_PLATOON_DATA_FAILED, 0) { }

    protected override byte GetOperationCode()
    {
        return 14;
    }

    protected override OperationRequest CreateOperationRequest()
    {
        return new OperationRequest { OperationCode = GetOperationCode(), Parameters = new Dictionary<byte, object>() };
    }

    protected override void HandleResponse(OperationResponse response)
    {
        FriendCache.platoon = response.Parameters.ContainsKey(1)
            ? new MachineData((string)response.Parameters[1], (string)response.Parameters[17], (Dictionary<string, string>)response.Parameters[2])
            : new MachineData();
        ((IServiceAnswer<MachineData>)answer).succeed((MachineData)FriendCache.platoon.Clone());
    }

    public IServiceRequest SetAnswer(IServiceAnswer<MachineData> answer)
    {
        this.answer = answer;
        return this;
    }
}
