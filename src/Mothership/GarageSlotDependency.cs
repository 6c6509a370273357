namespace Mothership
{
    /// <summary>
    /// A garage bay as the garage screen shows it: its robot's name, cube count, rating and mega
    /// seat, and which bay and robot it is.
    /// </summary>
    public sealed class GarageSlotDependency
    {
        public uint garageSlot;
        public uint machineId;
        public UniqueSlotIdentifier uniqueSlotId;
        public string name;
        public uint numberCubes;
        public float robotRanking;
        public bool hasMegaSeat;
    }
}
