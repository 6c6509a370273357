using System.Collections.Generic;

namespace Mothership
{
    /// <summary>
    /// A garage bay as the garage screen shows it: its robot's name, cube count, rating and mega
    /// seat, and which bay and robot it is; and how many cubes of each type the robot holds.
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
        public Dictionary<uint, uint> sunkCubes = new Dictionary<uint, uint>();
    }
}
