/// <summary>
/// Checks the steps of a crosshair's spread.
/// </summary>
internal sealed class CrosshairSpreadStepChecker
{
}
