/// <summary>
/// A request that takes a value before it runs.
/// </summary>
internal interface IValueInjectable
{
}
