using System;
using Svelto.IoC;

/// <summary>
/// The hit markers of Normal and Ranked battles, and the listeners told of the local player's team
/// and whether the player spectates, each time the local player's state changes.
/// </summary>
internal class HitMarkerController : IBuffListener, IInjectionAware
{
    private const string SpectatorState = "Spectator";

    private Action<int, bool> _listeners = delegate { };

    [Inject]
    internal PlayerStateService PlayerState { private get; set; }

    [Inject]
    internal BaseStatus Status { private get; set; }

    void IInjectionAware.OnDependenciesInjected()
    {
        PlayerState.AddChangeListener(OnPlayerStateChanged);
    }

    public void AddListener(Action<int, bool> listener)
    {
        _listeners += listener;
    }

    public void RemoveListener(Action<int, bool> listener)
    {
        _listeners -= listener;
    }

    private void OnPlayerStateChanged()
    {
        bool spectating = PlayerState.PrimaryState == SpectatorState || PlayerState.SecondaryState == SpectatorState;
        _listeners(Status.GetTeamIndex(TargetType.Player, Status.GetLocalPlayerId()), spectating);
    }
}
