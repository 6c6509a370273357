// Small replacement for Svelto's ServiceLayer.ServiceAnswer: holds the actions called with a request's result or with the ServiceBehaviour of its failure.
using System;

namespace Svelto.ServiceLayer
{
    public class ServiceAnswer<T> : IServiceAnswer<T>
    {
        public ServiceAnswer(Action<T> succeed, Action<ServiceBehaviour> failed = null)
        {
            this.succeed = succeed;
            this.failed = failed;
        }

        public Action<T> succeed { get; }

        public Action<ServiceBehaviour> failed { get; }
    }

    public class ServiceAnswer : IServiceAnswer
    {
        public ServiceAnswer(Action succeed, Action<ServiceBehaviour> failed)
        {
            this.succeed = succeed;
            this.failed = failed;
        }

        public ServiceAnswer(Action<ServiceBehaviour> failed)
        {
            this.failed = failed;
        }

        public Action succeed { get; }

        public Action<ServiceBehaviour> failed { get; }
    }
}
