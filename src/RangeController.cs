/// <summary>
/// The range of an online battle.
/// </summary>
internal class RangeController
{
}
