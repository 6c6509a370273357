using Svelto.Context;

/// <summary>
/// The state of the round.
/// </summary>
internal sealed class RoundStateEngine : IWaitForFrameworkInitialization, IWaitForFrameworkDestruction
{
    void IWaitForFrameworkInitialization.OnFrameworkInitialized()
    {
    }

    void IWaitForFrameworkDestruction.OnFrameworkDestroyed()
    {
    }
}
