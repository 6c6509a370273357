/// <summary>
/// The intro cinematic of a Normal or Ranked battle.
/// </summary>
internal sealed class IntroCinematicController
{
}
