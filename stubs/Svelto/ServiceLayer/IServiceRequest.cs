// Small replacement for Svelto's ServiceLayer.IServiceRequest: a request to a service that runs when executed, and one that first takes a parameter.
namespace Svelto.ServiceLayer
{
    public interface IServiceRequest
    {
        void Execute();
    }

    public interface IServiceRequest<TDependency> : IServiceRequest
    {
        void Inject(TDependency dependency);
    }
}
