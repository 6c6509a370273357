/// <summary>
/// Listens for a platoon operation request.
/// </summary>
internal interface IRequestPlatoonOperation : IBuffsBase
{
}
