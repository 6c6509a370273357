using System;

/// <summary>
/// The match's comings and goings: players who join and leave, and fusion towers added.
/// </summary>
internal sealed class GameEventBus
{
    private Action<SlotInfo> _onPlayerJoined = delegate { };
    private Action<CacheContext> _onPlayerLeft = delegate { };
    private Action<FusionTowerAddedEvent> _onFusionTowerAdded = delegate { };

    public void AddPlayerJoinedListener(Action<SlotInfo> listener)
    {
        _onPlayerJoined += listener;
    }

    public void RemovePlayerJoinedListener(Action<SlotInfo> listener)
    {
        _onPlayerJoined -= listener;
    }

    public void AddPlayerLeftListener(Action<CacheContext> listener)
    {
        _onPlayerLeft += listener;
    }

    public void RemovePlayerLeftListener(Action<CacheContext> listener)
    {
        _onPlayerLeft -= listener;
    }

    public void AddFusionTowerAddedListener(Action<FusionTowerAddedEvent> listener)
    {
        _onFusionTowerAdded += listener;
    }

    public void RemoveFusionTowerAddedListener(Action<FusionTowerAddedEvent> listener)
    {
        _onFusionTowerAdded -= listener;
    }

    public void PlayerJoined(SlotInfo slot)
    {
        _onPlayerJoined(slot);
    }

    public void PlayerLeft(CacheContext player)
    {
        _onPlayerLeft(player);
    }

    public void FusionTowerAdded(FusionTowerAddedEvent tower)
    {
        _onFusionTowerAdded(tower);
    }
}
