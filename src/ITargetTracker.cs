/// <summary>
/// The target the local player's weapons track.
/// </summary>
internal interface ITargetTracker : Svelto.ES.Legacy.IComponent
{
}
