using System.Collections.Generic;
using PlayerIOClient;
using Svelto.ServiceLayer;

/// <summary>
/// Loads how many cubes of each type the player owns.
/// </summary>
internal sealed class LoadCubeInventoryRequest : ServiceRequestBase, IAnswerOnComplete<Dictionary<CubeTypeID, uint>>, IServiceRequest
{
    public LoadCubeInventoryRequest() : base(ErrorCode2.LOAD_INVENTORY)
    {
    }

    public IServiceRequest SetAnswer(IServiceAnswer<Dictionary<CubeTypeID, uint>> answer)
    {
        this.answer = answer;
        return this;
    }

    protected override Message BuildRequestMessage()
    {
        return Message.Create("LoadCubeInventory");
    }

    protected override void HandleResponse(Message response)
    {
        var counts = new Dictionary<CubeTypeID, uint>();
        for (uint i = 0; i + 1 < response.Count; i += 2)
        {
            counts[(CubeTypeID)response.GetUInt(i)] = response.GetUInt(i + 1);
        }
        onSuccess = () => ((IServiceAnswer<Dictionary<CubeTypeID, uint>>)answer).succeed(counts);
    }
}
