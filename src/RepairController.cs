/// <summary>
/// Repairs the robots of a practice battle.
/// </summary>
internal abstract class RepairController : IRepairController
{
}
