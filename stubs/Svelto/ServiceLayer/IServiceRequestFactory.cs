// Small replacement for Svelto's ServiceLayer.IServiceRequestFactory: creates the request bound to a request interface, optionally injecting its parameter.
namespace Svelto.ServiceLayer
{
    public interface IServiceRequestFactory
    {
        TRequest Create<TRequest>() where TRequest : class, IServiceRequest;

        TRequest Create<TRequest, TParameter>(TParameter parameter) where TRequest : class, IServiceRequest<TParameter>;
    }
}
