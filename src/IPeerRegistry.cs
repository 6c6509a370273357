using System.Collections.ObjectModel;

/// <summary>
/// The other players of the match.
/// </summary>
internal interface IPeerRegistry
{
    ReadOnlyCollection<int> GetOtherPlayersWithRoundStarted();
}
