using System.Collections.Generic;

/// <summary>
/// What the client keeps of the player's data between requests: the first-battle flag, the garage
/// slot limit, the tier table, the garage's slots and the robots loaded by id, the player's own and
/// opponents'; pbq is the player's chat ignore list, null until it is loaded.
/// </summary>
internal static class FirstBattleFlag
{
    public static List<string> pbq;
    public static bool? pbi;
    public static uint? CachedSlotLimit;
    public static object par;
    public static List<float> pas;
    public static List<uint> pat;
    public static List<uint> pau;
    public static List<string> pav;
    public static List<uint> paw;
    public static readonly Dictionary<uint, GarageSlotData> GarageSlots = new Dictionary<uint, GarageSlotData>();
    public static readonly Dictionary<uint, GarageSlotData> garageData = new Dictionary<uint, GarageSlotData>();
    public static readonly Dictionary<uint, GarageSlotData> opponentGarageData = new Dictionary<uint, GarageSlotData>();
}
