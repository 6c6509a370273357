/// <summary>
/// Dispatch passes data straight to the subclass's HandleMessage; subclasses supply the code and
/// the buffs-ready handling.
/// </summary>
internal abstract class MessageHandlerBase : IBuffsBase, IBuffsObserver {
    public abstract int GetCode();
    protected abstract void HandleMessage(object data);
    protected MessageHandlerBase() {
    }
    public void Dispatch(object data) {
        HandleMessage(data);
    }
    public abstract void OnBuffsReady(System.Action onReady);
}
