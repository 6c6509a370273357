using System.Collections.Generic;

/// <summary>
/// What the client keeps of the player's data between requests: the first-battle flag, the garage
/// slot limit, the tier table, the garage's slots and the robots loaded by id, the player's own and
/// opponents'; chatIgnores is the player's chat ignore list, null until it is loaded.
/// </summary>
internal static class FirstBattleFlag
{
    public static List<string> chatIgnores;
    public static bool? isFirstBattle;
    public static uint? CachedSlotLimit;
    public static object parameterCache;
    public static List<float> tierRatings;
    public static List<uint> tierCosts;
    public static List<uint> tierNumCubes;
    public static List<string> tierNames;
    public static List<uint> tierExtras;
    public static readonly Dictionary<uint, GarageSlotData> GarageSlots = new Dictionary<uint, GarageSlotData>();
    public static readonly Dictionary<uint, GarageSlotData> garageData = new Dictionary<uint, GarageSlotData>();
    public static readonly Dictionary<uint, GarageSlotData> opponentGarageData = new Dictionary<uint, GarageSlotData>();
}
