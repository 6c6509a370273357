/// <summary>
/// Listens for a war declared on a guild.
/// </summary>
internal interface IPlatoonDeclareWarGuildOperationCallback : IBuffsBase
{
}
