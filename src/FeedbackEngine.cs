using Svelto.Context;

/// <summary>
/// The feedback of the battle's events.
/// </summary>
internal sealed class FeedbackEngine : IWaitForFrameworkInitialization, IWaitForFrameworkDestruction
{
    void IWaitForFrameworkInitialization.OnFrameworkInitialized()
    {
    }

    void IWaitForFrameworkDestruction.OnFrameworkDestroyed()
    {
    }
}
