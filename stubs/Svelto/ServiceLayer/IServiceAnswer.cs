// Small replacement for Svelto's ServiceLayer.IServiceAnswer: the success and failure callbacks a request reports to.
using System;

namespace Svelto.ServiceLayer
{
    public interface IServiceAnswer<T>
    {
        Action<T> succeed { get; }

        Action<ServiceBehaviour> failed { get; }
    }

    public interface IServiceAnswer
    {
        Action succeed { get; }

        Action<ServiceBehaviour> failed { get; }
    }
}
