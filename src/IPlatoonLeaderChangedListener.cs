/// <summary>
/// Listens for a new platoon leader.
/// </summary>
internal interface IPlatoonLeaderChangedListener : IFriendListHandler<MachineData>
{
}
