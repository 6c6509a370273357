/// <summary>
/// The lobby's answer to a registration: accepted, or why the player could not be added.
/// </summary>
internal enum PlayerAddResult
{
    Success,
    Invalid,
    GarageInvalid,
    PlatoonRequirementsInvalid,
    RankTooLow,
    MegabotCpuTooLow,
    MegabotCannotPlatoon,
    MegabotNotAllowed,
    PlatoonNotAllowed,
    PlayerLevelTooLow
}
