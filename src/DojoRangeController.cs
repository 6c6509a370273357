/// <summary>
/// The range of a dojo battle.
/// </summary>
internal sealed class DojoRangeController : RangeController
{
}
