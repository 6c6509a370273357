using System.Collections.Generic;
using ExitGames.Client.Photon;
using Svelto.ServiceLayer;

/// <summary>
/// Loads the player's friends from the social server (operation 13: their names under key 1) into
/// the cache, and answers with a read-only view of it.
/// </summary>
internal sealed class LoadFriendListRequest : PhotonRequestBase, IAnswerOnComplete<IList<FriendEntry>>, IServiceRequest
{
    public LoadFriendListRequest() : base(ResponseCodes.GET_FRIEND_LIST_FAILED, 0) { }

    protected override byte GetOperationCode()
    {
        return 13;
    }

    protected override OperationRequest CreateOperationRequest()
    {
        return new OperationRequest { OperationCode = GetOperationCode(), Parameters = new Dictionary<byte, object>() };
    }

    protected override void HandleResponse(OperationResponse response)
    {
        FriendCache.friends.Clear();
        foreach (string name in (string[])response.Parameters[1])
        {
            FriendCache.friends.Add(new FriendEntry(name));
        }
        ((IServiceAnswer<IList<FriendEntry>>)answer).succeed(FriendCache.friends.AsReadOnly());
    }

    public IServiceRequest SetAnswer(IServiceAnswer<IList<FriendEntry>> answer)
    {
        this.answer = answer;
        return this;
    }
}
