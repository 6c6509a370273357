using Svelto.ES.Legacy;
using Svelto.Factories;

/// <summary>
/// Rewinds the client's state to the game server's.
/// </summary>
internal sealed class ClientRewindEngine : IEngine
{
    private IGameObjectFactory _gameObjectFactory;

    public void Initiate(IGameObjectFactory gameObjectFactory)
    {
        _gameObjectFactory = gameObjectFactory;
    }
}
