using Svelto.ServiceLayer;

/// <summary>
/// Asks the server whether the player's first battle is still to come.
/// </summary>
internal interface IBattleFlagRequest : IServiceRequest
{
}
