/// <summary>
/// Clears one garage slot: Inject stores the index, then Execute gives that
/// FirstBattleFlag.GarageSlots entry a newly constructed MachineModel.
/// </summary>
internal sealed class ClearGarageSlotRequest : Svelto.ServiceLayer.IServiceRequest<uint>, IValueInjectable, Svelto.ServiceLayer.IServiceRequest {
    uint _slotIndex;

    public ClearGarageSlotRequest() {
    }

    public void Inject(uint slotIndex) {
        _slotIndex = slotIndex;
    }

    public void Execute() {
        GarageSlotData instance = FirstBattleFlag.GarageSlots[_slotIndex];
        instance.machineModel = new MachineModel();
    }
}
