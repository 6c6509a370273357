using System.Collections.Generic;

/// <summary>
/// The abuse notices waiting for the player, oldest first.
/// </summary>
internal sealed class OnlyCompletedRobotShopOperationData
{
    public List<TimedMessage> abuseData = new List<TimedMessage>();
}
