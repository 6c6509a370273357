/// <summary>
/// The machines of one player.
/// </summary>
internal abstract class PlayerMachineSet
{
    public abstract WeaponMount GetMount(Byte3 slot);
}
