// Small replacement for Svelto's ServiceLayer.IAnswerOnComplete: a request that reports to an answer, with a result of type T or none.
namespace Svelto.ServiceLayer
{
    public interface IAnswerOnComplete<T>
    {
        IServiceRequest SetAnswer(IServiceAnswer<T> answer);
    }

    public interface IAnswerOnComplete
    {
        IServiceRequest SetAnswer(IServiceAnswer answer);
    }
}
