// Stand-in for Svelto's ES.Legacy.IComponent: the marker of an entity component.
namespace Svelto.ES.Legacy
{
    public interface IComponent
    {
    }
}
