// Small replacement for Svelto's ServiceLayer.IAnswerOnComplete: a request whose answer arrives as T.
namespace Svelto.ServiceLayer
{
    public interface IAnswerOnComplete<T>
    {
    }
}
