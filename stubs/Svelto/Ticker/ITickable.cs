// Small replacement for Svelto's Ticker.ITickableBase, ITickable and IPhysicallyTickable: objects a ticker calls each frame or each physics step.
namespace Svelto.Ticker
{
    public interface ITickableBase
    {
    }

    public interface ITickable : ITickableBase
    {
        void Tick(float deltaSec);
    }

    public interface IPhysicallyTickable : ITickableBase
    {
        void PhysicsTick(float deltaSec);
    }
}
