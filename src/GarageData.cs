using System.Collections.Generic;
using Mothership;

/// <summary>
/// The player's garage as the server keeps it: the bays, the current one and the price of a new
/// bay.
/// </summary>
internal sealed class GarageData
{
    public uint currentGarage;
    public uint garageSlotCost;
    public readonly List<GarageSlotDependency> slots = new List<GarageSlotDependency>();
}
