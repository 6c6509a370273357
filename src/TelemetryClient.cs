/// <summary>
/// The client of the telemetry service; the lobby registration is given one.
/// </summary>
internal sealed class TelemetryClient
{
}
