// Stand-in for Svelto's ES.INode: the marker of a node, the set of components an engine works on.
namespace Svelto.ES
{
    public interface INode
    {
    }
}
