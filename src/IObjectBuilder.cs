/// <summary>
/// Builds commands, with or without constructor arguments, and injects them.
/// </summary>
internal interface IObjectBuilder
{
    T Build<T>();

    T Build<T>(object[] arguments);
}
