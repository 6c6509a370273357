using Svelto.ES.Legacy;

/// <summary>
/// The camera of a battle's intro.
/// </summary>
internal sealed class IntroCinematicCameraEngine : IComponent
{
}
