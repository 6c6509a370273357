using Svelto.ES.Legacy;

/// <summary>
/// The effects of bullets' impacts.
/// </summary>
internal sealed class BulletImpactEffectEngine : IEngine
{
}
