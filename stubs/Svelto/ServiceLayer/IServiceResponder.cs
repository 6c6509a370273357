// Small replacement for Svelto's ServiceLayer.IServiceResponder: a request that takes a uint and answers a bool.
namespace Svelto.ServiceLayer
{
    public interface IServiceResponder : IServiceRequest<uint>, IAnswerOnComplete<bool>
    {
    }
}
