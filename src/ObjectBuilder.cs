using System;
using Svelto.IoC;

/// <summary>
/// Builds objects through a container: made with the given constructor arguments, then injected.
/// </summary>
internal sealed class ObjectBuilder : IObjectBuilder
{
    private readonly IContainer _container;

    public ObjectBuilder(IContainer container)
    {
        _container = container;
    }

    public T Build<T>()
    {
        return Build<T>(new object[0]);
    }

    public T Build<T>(object[] arguments)
    {
        return _container.Inject((T)Activator.CreateInstance(typeof(T), arguments));
    }

    public T Inject<T>(T instance)
    {
        return _container.Inject(instance);
    }
}
