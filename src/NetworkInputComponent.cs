internal sealed class NetworkInputComponent : NetworkComponentBase, IInputComponent, Svelto.ES.Legacy.IComponent {
    private NetworkEventSink networkSender;

    private IEntitySystemContext entityContext;

    public NetworkInputComponent() {
    }
    [Svelto.IoC.Inject]
    public NetworkEventSink NetworkSender {
        private get {
            return this.networkSender;
        }
        set {
            this.networkSender = value;
        }
    }
    [Svelto.IoC.Inject]
    public IEntitySystemContext EntityContext {
        private get {
            return this.entityContext;
        }
        set {
            this.entityContext = value;
        }
    }
    /// <summary>
    /// Acts only when isInteractable is true. It announces the client unregistering, then detaches
    /// this component from the entity context.
    /// </summary>
    public void OnConnectionStateChanged(bool isInteractable) {
        if (!isInteractable) {
            return;
        }
        this.NetworkSender.SendEvent(NetworkEvents.NetworkEvent.ClientUnregistered, new SerializableBase());
        this.EntityContext.RemoveComponent(this);
    }
}
