/// <summary>
/// Base of the builders of the entities kept across a restart.
/// </summary>
internal abstract class TemporarySharedSerialForRestartNodesBuilder
{
}
