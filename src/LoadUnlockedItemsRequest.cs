using System.Collections.Generic;
using PlayerIOClient;
using Svelto.ServiceLayer;

/// <summary>
/// Loads the ids of the special items the player has unlocked.
/// </summary>
internal sealed class LoadUnlockedItemsRequest : ServiceRequestBase, IAnswerOnComplete<HashSet<uint>>, IServiceRequest
{
    public LoadUnlockedItemsRequest() : base(ErrorCode2.GENERIC_FAIL)
    {
    }

    public IServiceRequest SetAnswer(IServiceAnswer<HashSet<uint>> answer)
    {
        this.answer = answer;
        return this;
    }

    protected override Message BuildRequestMessage()
    {
        return Message.Create("LoadUnlockedItems");
    }

    protected override void HandleResponse(Message response)
    {
        var items = new HashSet<uint>();
        for (uint i = 0; i < response.Count; i++)
        {
            items.Add(response.GetUInt(i));
        }
        onSuccess = () => ((IServiceAnswer<HashSet<uint>>)answer).succeed(items);
    }
}
