/// <summary>
/// Supplies a buffs snapshot on request through its single method.
/// </summary>
interface IBuffsSource
{
    BuffsSnapshot GetBuffsSnapshot();
}
