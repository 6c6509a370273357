/// <summary>
/// The session's services.
/// </summary>
internal abstract class ServiceContext
{
}
