using Svelto.ES.Legacy;

/// <summary>
/// The bots of a practice battle.
/// </summary>
internal sealed class NeverForRealAI : IComponent
{
}
