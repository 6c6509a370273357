/// <summary>
/// The events of the team bases' state.
/// </summary>
internal sealed class BaseStateEvents : IBaseStateEvents
{
}
