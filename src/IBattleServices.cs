/// <summary>
/// The match's players as the battle shows them.
/// </summary>
internal interface IBattleServices
{
    string GetPlayerName(int slot);
    string GetPlayerId(int playerId);
}
