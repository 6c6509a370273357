using System;
using PlayerIOClient;
using Svelto.Context;
using Svelto.ServiceLayer;

/// <summary>
/// The player's level, league and league stars, loaded from the server when the context is up;
/// until then the level is 0 and no league game was played. A league below 0 means none.
/// </summary>
internal sealed class PlayerRank : ServiceRequestBase, IPlayerLevel, ILeagueChangeNotifier, IWaitForFrameworkInitialization
{
    private uint _level;
    private int _league = -1;
    private uint _stars;
    private Action<uint> _onLevelChanged = delegate { };

    public PlayerRank() : base(ErrorCode2.LOAD_PLAYER_LEVEL)
    {
    }

    public uint GetPlayerLevel()
    {
        return _level;
    }

    public void OnPlayerLevelChanged(Action<uint> listener)
    {
        _onLevelChanged += listener;
    }

    public bool HasPlayedAnyLeagueGame()
    {
        return _league >= 0;
    }

    public uint GetCurrentLeague()
    {
        return (uint)_league;
    }

    public uint GetCurrentStars()
    {
        return _stars;
    }

    void IWaitForFrameworkInitialization.OnFrameworkInitialized()
    {
        Execute();
    }

    protected override Message BuildRequestMessage()
    {
        return Message.Create("LoadPlayerLevel");
    }

    protected override void HandleResponse(Message response)
    {
        _level = (uint)response.GetInt(0);
        _league = response.GetInt(1);
        _stars = (uint)response.GetInt(2);
        onSuccess = () => _onLevelChanged(_level);
    }
}
