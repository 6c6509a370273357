/// <summary>
/// Builds the listeners of platoon and guild-war operations.
/// </summary>
internal interface INetworkProfileOperationsCallbacks
{
}
