/// <summary>
/// A record sent about a player's robot: a shot (who fired, from which weapon slot) or a heal (how
/// much, to which part, of which player).
/// </summary>
internal sealed class HealEntry
{
    public int shooterIndex;
    public Byte3 weaponSlot;
    public int HealAmount;
    public int PlayerId;
    public int PlayerEntityId;
}
