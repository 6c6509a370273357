using System.Collections.Generic;
using PlayerIOClient;
using Svelto.ServiceLayer;

/// <summary>
/// Loads the special items that unlock at a level: the reply holds pairs of item id and level.
/// </summary>
internal sealed class LoadUnlockLevelsRequest : ServiceRequestBase, IAnswerOnComplete<Dictionary<uint, uint>>, IServiceRequest
{
    public LoadUnlockLevelsRequest() : base(ErrorCode2.GENERIC_FAIL)
    {
    }

    public IServiceRequest SetAnswer(IServiceAnswer<Dictionary<uint, uint>> answer)
    {
        this.answer = answer;
        return this;
    }

    protected override Message BuildRequestMessage()
    {
        return Message.Create("LoadUnlockLevels");
    }

    protected override void HandleResponse(Message response)
    {
        var levels = new Dictionary<uint, uint>();
        for (uint i = 0; i + 1 < response.Count; i += 2)
        {
            levels[response.GetUInt(i)] = response.GetUInt(i + 1);
        }
        onSuccess = () => ((IServiceAnswer<Dictionary<uint, uint>>)answer).succeed(levels);
    }
}
