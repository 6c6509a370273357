using Svelto.ES.Legacy;

/// <summary>
/// The robots' positions from the game server.
/// </summary>
internal sealed class NetworkTransformEngine : IEngine
{
}
