/*
 * Takes in per-player buff data and commands, and returns a float value for a buff id.
 */
using Svelto.DataStructures;

interface IBuffsReceiver
{
    void FillBuffs(FasterList<BuffEntity> buffs, int playerId);
    void SetPlayerBuffs(int playerId, PlayerBuffsData data);
    void ApplyBuffCommand(BuffCommand command);
    float GetBuffValue(int buffId);
}
