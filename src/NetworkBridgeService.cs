/// <summary>
/// The bridge between the garage and the match's network services; the lobby registration is given one.
/// </summary>
internal sealed class NetworkBridgeService
{
}
