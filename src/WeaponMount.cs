/// <summary>
/// A weapon's mount on a machine.
/// </summary>
internal abstract class WeaponMount
{
    public abstract BuffEntity GetRangeData();
}
