/*
 * Destroys a player's scene object once that player disconnects. The dependency container injects
 * four services through the properties. After injection the cleaner subscribes to the disconnect
 * event on the injected event bus, and it unsubscribes when the framework is destroyed. On each
 * disconnect it first confirms that the status registry no longer reports the player as connected.
 * It then turns the player id into a machine id, fetches the game object for that id, and destroys
 * it.
 */
using Svelto.Context;
using Svelto.IoC;
using UnityEngine;
#pragma warning disable 0414
#pragma warning disable 1591
internal sealed class PlayerObjectCleaner : IInjectionAware, IWaitForFrameworkDestruction
{
    private ActorIndexer m_playerIdRegistry;

    private EventBus m_frameworkEvents;

    private PlayerSceneRegistry m_playerViewFactory;

    private BaseStatus m_playerStatusRegistry;

    void IInjectionAware.OnDependenciesInjected()
    {
        // FrameworkEvents is only usable once injection is done, so subscribing waits for this
        // callback instead of happening in the constructor.
        FrameworkEvents.AddPlayerDisconnectedListener(OnPlayerDisconnected);
    }

    void IWaitForFrameworkDestruction.OnFrameworkDestroyed()
    {
        FrameworkEvents.RemovePlayerDisconnectedListener(OnPlayerDisconnected);
    }

    /// <summary>
    /// The setter is public for the injector, while the private getter limits reads to this class.
    /// </summary>
    [Inject]
    public ActorIndexer PlayerIdRegistry
    {
        private get
        {
            return m_playerIdRegistry;
        }
        set
        {
            m_playerIdRegistry = value;
        }
    }

    [Inject]
    public EventBus FrameworkEvents
    {
        private get
        {
            return m_frameworkEvents;
        }
        set
        {
            m_frameworkEvents = value;
        }
    }

    [Inject]
    public PlayerSceneRegistry PlayerViewFactory
    {
        private get
        {
            return m_playerViewFactory;
        }
        set
        {
            m_playerViewFactory = value;
        }
    }

    [Inject]
    public BaseStatus PlayerStatusRegistry
    {
        private get
        {
            return m_playerStatusRegistry;
        }
        set
        {
            m_playerStatusRegistry = value;
        }
    }

    private void OnPlayerDisconnected(int playerId)
    {
        // Nothing is destroyed while the registry still reports the player as connected.
        if (!PlayerStatusRegistry.IsConnected(TargetType.Player, playerId))
        {
            // The event's player id is translated through the indexer, so the object lookup is
            // keyed by machine id rather than player id.
            int playerIndex = PlayerIdRegistry.GetMachineId(TargetType.Player, playerId);
            GameObject playerObject = PlayerViewFactory.GetGameObject(TargetType.Player, playerIndex);
            // Object resolves to UnityEngine.Object here, and Unity defers the actual removal
            // until the end of the current frame.
            Object.Destroy(playerObject);
        }
    }
}
