/// <summary>
/// The spawning points of a practice battle.
/// </summary>
internal abstract class AIClientGameLogicController : ISpawningPointProvider
{
    public abstract void SetSpawningPoints(int pitId, SpawningPoint[] managedPoints);

    public abstract SpawningPoint GetSpawningPoint(int pit, bool IsAttacker);
}
