using System.Collections.Generic;
using Svelto.DataStructures;

/// <summary>
/// Receives the players' buffs in an online battle: it keeps the buffs data and commands given to
/// it; as nothing hands it buffed cubes or buff values, it has none to give back.
/// </summary>
internal class BuffsReceiver : IBuffsReceiver
{
    private readonly Dictionary<int, PlayerBuffsData> _players = new Dictionary<int, PlayerBuffsData>();
    private readonly List<BuffCommand> _commands = new List<BuffCommand>();

    public void FillBuffs(FasterList<BuffEntity> buffs, int playerId)
    {
    }

    public void SetPlayerBuffs(int playerId, PlayerBuffsData data)
    {
        _players[playerId] = data;
    }

    public void ApplyBuffCommand(BuffCommand command)
    {
        _commands.Add(command);
    }

    public float GetBuffValue(int buffId)
    {
        return 0f;
    }
}
