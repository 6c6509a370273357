/// <summary>
/// Whether the servers are in maintenance, and the message to show then.
/// </summary>
internal sealed class MaintenanceResponse
{
    private readonly bool _active;
    private readonly string _message;

    public MaintenanceResponse(bool active, string message)
    {
        _active = active;
        _message = message;
    }

    public bool IsMaintenanceModeActive()
    {
        return _active;
    }

    public string GetMaintenanceMessage()
    {
        return _message;
    }
}
