using System;

/// <summary>
/// Tells its listeners of the player's events, and of the community shop's: the shop opened, a
/// robot asked for or no longer, a robot previewed, a submission taken out and the featured
/// robots changed.
/// </summary>
internal sealed class PlayerEventSource
{
    private Action<PlayerEventData> _onPlayerEvent = delegate { };
    private Action _onShopShown = delegate { };
    private Action _onPendingRobotCleared = delegate { };
    private Action<CommunityShopItem> _onRobotRequested = delegate { };
    private Action<byte[], byte[], string, bool, bool> _onRobotPreviewed = delegate { };
    private Action _onSubmissionRemoved = delegate { };
    private Action _onFeaturedChanged = delegate { };

    public void AddPlayerEventListener(Action<PlayerEventData> listener)
    {
        _onPlayerEvent += listener;
    }

    public void RemovePlayerEventListener(Action<PlayerEventData> listener)
    {
        _onPlayerEvent -= listener;
    }

    public void AddShopShownListener(Action listener)
    {
        _onShopShown += listener;
    }

    public void NotifyShopShown()
    {
        _onShopShown();
    }

    public void AddPendingRobotClearedListener(Action listener)
    {
        _onPendingRobotCleared += listener;
    }

    public void AddRobotRequestedListener(Action<CommunityShopItem> listener)
    {
        _onRobotRequested += listener;
    }

    public void NotifyRobotPreviewed(byte[] model, byte[] colours, string name, bool show, bool selected)
    {
        _onRobotPreviewed(model, colours, name, show, selected);
    }

    public void AddSubmissionRemovedListener(Action listener)
    {
        _onSubmissionRemoved += listener;
    }

    public void NotifySubmissionRemoved()
    {
        _onSubmissionRemoved();
    }

    public void AddFeaturedChangedListener(Action listener)
    {
        _onFeaturedChanged += listener;
    }

    public void NotifyFeaturedChanged()
    {
        _onFeaturedChanged();
    }
}
