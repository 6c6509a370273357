using Svelto.ES.Legacy;

/// <summary>
/// The robots of an online battle.
/// </summary>
internal sealed class Robot : IEngine
{
}
