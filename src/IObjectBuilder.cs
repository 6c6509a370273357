/// <summary>
/// Builds commands, with or without constructor arguments, and injects them; injects objects
/// made elsewhere.
/// </summary>
internal interface IObjectBuilder
{
    T Build<T>();

    T Build<T>(object[] arguments);

    T Inject<T>(T instance);
}
