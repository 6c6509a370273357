// Small replacement for Svelto's Ticker.ITicker: takes objects to tick.
namespace Svelto.Ticker
{
    public interface ITicker
    {
        void Add(ITickableBase tickable);
    }
}
