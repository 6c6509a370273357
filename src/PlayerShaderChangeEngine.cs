using Svelto.Context;
using Svelto.ES.Legacy;
using Svelto.Ticker;

/// <summary>
/// Changes the players' shaders.
/// </summary>
internal sealed class PlayerShaderChangeEngine : IEngine, ITickable, IWaitForFrameworkInitialization, IWaitForFrameworkDestruction
{
    public void Tick(float deltaSec)
    {
    }

    void IWaitForFrameworkInitialization.OnFrameworkInitialized()
    {
    }

    void IWaitForFrameworkDestruction.OnFrameworkDestroyed()
    {
    }
}
