// Small replacement for Svelto's SignalChain.IChainListener: a component that receives the messages sent along a signal chain.
namespace Svelto.SignalChain
{
    public interface IChainListener
    {
        void Listen(object message);
    }
}
