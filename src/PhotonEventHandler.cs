using ExitGames.Client.Photon;

/// <summary>
/// Handles the Photon events of one code.
/// </summary>
internal interface PhotonEventHandler
{
    int GetCode();

    void OnGamePlayerEvent(EventData eventData);
}
