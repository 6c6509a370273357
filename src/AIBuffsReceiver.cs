using Svelto.DataStructures;

/// <summary>
/// Receives the players' buffs in a practice battle.
/// </summary>
internal abstract class AIBuffsReceiver : IBuffsReceiver
{
    public abstract void FillBuffs(FasterList<BuffEntity> buffs, int playerId);

    public abstract void SetPlayerBuffs(int playerId, PlayerBuffsData data);

    public abstract void ApplyBuffCommand(BuffCommand command);

    public abstract float GetBuffValue(int buffId);
}
