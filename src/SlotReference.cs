/// <summary>
/// Pairs a target slot identifier with an unsigned slot index.
/// </summary>
internal sealed class SlotReference {
   public UniqueSlotIdentifier TargetSlot;
   public uint SlotIndex;
}
