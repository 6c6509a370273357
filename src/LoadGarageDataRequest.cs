using Mothership;
using PlayerIOClient;
using Svelto.ServiceLayer;

/// <summary>
/// Loads the player's garage: the current bay and the price of a new one, then for each bay its
/// robot's id, name, cube count, rating, mega seat and cube types (type:count, by spaces). Each bay's robot is kept in
/// FirstBattleFlag.GarageSlots.
/// </summary>
internal sealed class LoadGarageDataRequest : ServiceRequestBase, IAnswerOnComplete<GarageData>, IServiceRequest
{
    public LoadGarageDataRequest() : base(ErrorCode2.LOAD_GARAGE_DATA)
    {
    }

    public IServiceRequest SetAnswer(IServiceAnswer<GarageData> answer)
    {
        this.answer = answer;
        return this;
    }

    protected override Message BuildRequestMessage()
    {
        return Message.Create("LoadGarageData");
    }

    protected override void HandleResponse(Message response)
    {
        var garage = new GarageData { currentGarage = response.GetUInt(0), garageSlotCost = response.GetUInt(1) };
        FirstBattleFlag.GarageSlots.Clear();
        for (uint i = 2, slot = 0; i < response.Count; i += 6, slot++)
        {
            var bay = new GarageSlotDependency
            {
                garageSlot = slot,
                machineId = response.GetUInt(i),
                uniqueSlotId = new UniqueSlotIdentifier(0, response.GetUInt(i)),
                name = response.GetString(i + 1),
                numberCubes = response.GetUInt(i + 2),
                robotRanking = response.GetFloat(i + 3),
                hasMegaSeat = response.GetBoolean(i + 4)
            };
            foreach (string cubes in response.GetString(i + 5).Split(new[] { ' ' }, System.StringSplitOptions.RemoveEmptyEntries))
            {
                bay.sunkCubes[uint.Parse(cubes.Split(':')[0])] = uint.Parse(cubes.Split(':')[1]);
            }
            garage.slots.Add(bay);
            FirstBattleFlag.GarageSlots[slot] = new GarageSlotData { cubesNumber = bay.numberCubes };
        }
        onSuccess = () => ((IServiceAnswer<GarageData>)answer).succeed(garage);
    }
}
