using PlayerIOClient;
using Svelto.ServiceLayer;
using Svelto.Tasks;

/// <summary>
/// Downloads a data bundle's bytes by name and version; as a task it is done once they arrived.
/// </summary>
internal sealed class LoadBundleRequest : ServiceRequestBase, IServiceRequest<BundleKey>, IAnswerOnComplete<byte[]>, ITask
{
    private BundleKey _key;

    public LoadBundleRequest() : base(ErrorCode2.LOADING_BUNDLE)
    {
    }

    public bool isDone { get; private set; }

    public void Inject(BundleKey key)
    {
        _key = key;
    }

    public IServiceRequest SetAnswer(IServiceAnswer<byte[]> answer)
    {
        this.answer = answer;
        return this;
    }

    protected override Message BuildRequestMessage()
    {
        return Message.Create("LoadBundle", _key.name, _key.version);
    }

    protected override void HandleResponse(Message response)
    {
        ((IServiceAnswer<byte[]>)answer).succeed(response.GetByteArray(0));
        isDone = true;
    }
}
