// Stand-in for Svelto's ES.Legacy.IEngine: the marker of an engine an engines root holds.
namespace Svelto.ES.Legacy
{
    public interface IEngine
    {
    }
}
