// Small replacement for Svelto's IoC.IContainer and IBinder: binds contracts to implementations, builds and injects objects.
namespace Svelto.IoC
{
    public interface IContainer
    {
        IBinder<TContract> Bind<TContract>() where TContract : class;

        void BindSelf<TContract>() where TContract : class;

        TContract Build<TContract>() where TContract : class;

        TContract Inject<TContract>(TContract instance);
    }

    public interface IBinder<TContract> where TContract : class
    {
        void AsSingle<TImplementation>() where TImplementation : class, TContract;

        void AsSingle<TImplementation>(TImplementation instance) where TImplementation : class, TContract;
    }
}
