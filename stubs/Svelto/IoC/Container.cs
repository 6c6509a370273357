// Small replacement for Svelto's IoC.Container: resolves bound contracts, creates singles lazily and fills [Inject] properties.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace Svelto.IoC
{
    public class Container : IContainer
    {
        readonly Dictionary<Type, Func<object>> _providers = new Dictionary<Type, Func<object>>();

        public IBinder<TContract> Bind<TContract>() where TContract : class
        {
            return new Binder<TContract>(this);
        }

        public void BindSelf<TContract>() where TContract : class
        {
            Bind<TContract>().AsSingle<TContract>();
        }

        public TContract Build<TContract>() where TContract : class
        {
            return (TContract)Resolve(typeof(TContract));
        }

        public TContract Inject<TContract>(TContract instance)
        {
            for (Type type = instance.GetType(); type != null; type = type.BaseType)
            {
                foreach (PropertyInfo property in type.GetProperties(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (property.IsDefined(typeof(InjectAttribute), true))
                    {
                        property.SetValue(instance, Resolve(property.PropertyType));
                    }
                }
            }
            (instance as IInjectionAware)?.OnDependenciesInjected();
            return instance;
        }

        // Called for every object the container creates itself, after it is injected.
        protected virtual void OnInstanceGenerated(object instance)
        {
        }

        object Resolve(Type type)
        {
            Func<object> provider;
            if (_providers.TryGetValue(type, out provider))
            {
                return provider();
            }
            if (type.IsAbstract || type.IsInterface || typeof(UnityEngine.Component).IsAssignableFrom(type))
            {
                throw new InvalidOperationException("Svelto.IoC: nothing is bound to " + type.FullName);
            }
            return Generate(Activator.CreateInstance(type, true));
        }

        object Generate(object instance)
        {
            Inject(instance);
            OnInstanceGenerated(instance);
            return instance;
        }

        sealed class Binder<TContract> : IBinder<TContract> where TContract : class
        {
            readonly Container _container;

            public Binder(Container container)
            {
                _container = container;
            }

            public void AsSingle<TImplementation>() where TImplementation : class, TContract
            {
                object single = null;
                _container._providers[typeof(TContract)] = () =>
                {
                    if (single == null)
                    {
                        // Kept before injection, so two singles may depend on each other.
                        single = Activator.CreateInstance(typeof(TImplementation), true);
                        _container.Generate(single);
                    }
                    return single;
                };
            }

            public void AsSingle<TImplementation>(TImplementation instance) where TImplementation : class, TContract
            {
                bool injected = false;
                _container._providers[typeof(TContract)] = () =>
                {
                    if (!injected && instance != null)
                    {
                        injected = true;
                        _container.Inject(instance);
                    }
                    return instance;
                };
            }
        }
    }
}
