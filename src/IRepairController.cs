/// <summary>
/// Repairs the robots.
/// </summary>
internal interface IRepairController
{
}
