/// <summary>
/// Listens for a war with a guild ended.
/// </summary>
internal interface IPlatoonEndWarToGuildOperationCallback : IBuffsBase
{
}
