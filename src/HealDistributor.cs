using System.Collections.Generic;

/// <summary>
/// Gives a heal budget out over the parts in turn, each part no more than it lacks (counting heal
/// already on its way), until the budget is spent.
/// </summary>
internal sealed class HealDistributor
{
    public void Distribute(int playerId, int healthNum, List<HealEntry> healMessageList, HashSet<BuffEntity> parts)
    {
        foreach (BuffEntity part in parts)
        {
            int amount = System.Math.Min(healthNum, part.CubeMaxHealth - part.Health - part.PendingHeal);
            if (amount > 0)
            {
                healthNum -= amount;
                healMessageList.Add(new HealEntry { HealAmount = amount, PlayerId = part.NetworkId, PlayerEntityId = playerId });
            }
        }
    }
}
