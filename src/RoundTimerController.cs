/// <summary>
/// The timer of a round.
/// </summary>
internal abstract class RoundTimerController
{
}
