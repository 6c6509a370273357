/// <summary>
/// The events of the team bases' state.
/// </summary>
internal interface IBaseStateEvents : Svelto.ES.Legacy.IComponent
{
}
