using Svelto.ES.Legacy;

/// <summary>
/// The robots' animations.
/// </summary>
internal sealed class AnimationEngine : IEngine
{
}
