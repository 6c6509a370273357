/// <summary>
/// Listens for a platoon operation.
/// </summary>
internal interface IPlatoonOperationInterface : IBuffsBase
{
}
