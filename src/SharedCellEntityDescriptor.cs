/// <summary>
/// Describes the shared cell entity, which carries the session's services.
/// </summary>
internal sealed class SharedCellEntityDescriptor : EntityDescriptorInfo
{
    private readonly ServiceContext _sessionService;

    public SharedCellEntityDescriptor(ServiceContext sessionService)
    {
        _sessionService = sessionService;
    }
}
