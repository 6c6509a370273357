/// <summary>
/// Builds commands.
/// </summary>
internal interface IObjectBuilder
{
    T Build<T>();
}
