namespace SocialServiceLayer.Photon
{
    /// <summary>
    /// The events the social server sends.
    /// </summary>
    internal enum SocialEventCode
    {
        FriendRemoved,
        PlatoonLeaderChanged
    }
}
