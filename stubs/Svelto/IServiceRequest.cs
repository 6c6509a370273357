// Small replacement for Svelto's ServiceLayer.IServiceRequest: a request to a service that runs when executed.
namespace Svelto.ServiceLayer
{
    public interface IServiceRequest
    {
        void Execute();
    }
}
