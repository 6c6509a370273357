using System;
using PlayerIOClient;
using Svelto.ServiceLayer;
using Svelto.Tasks;

internal sealed class UnlockItemRequest : ServiceRequestBase, IAnswerOnComplete<bool>, IServiceRequest<uint>, IServiceResponder, IServiceRequest, IAbstractTask, ITask
{
    private event Action<bool> _onComplete;
    private bool _isDone;
    private float _progress;
    private uint _itemId;

    public UnlockItemRequest() : base(ErrorCode2.GENERIC_FAIL)
    {
    }

    public bool isDone
    {
        get
        {
            return _isDone;
        }
    }

    private void SetDone(bool done)
    {
        _isDone = done;
    }

    public float progress
    {
        get
        {
            return _progress;
        }
    }

    private void SetProgress(float progress)
    {
        _progress = progress;
    }

    public uint GetItemId()
    {
        return _itemId;
    }

    private void SetItemId(uint itemId)
    {
        _itemId = itemId;
    }

    public void Inject(uint itemId)
    {
        SetItemId(itemId);
    }

    public IAbstractTask OnComplete(Action<bool> listener)
    {
        _onComplete += listener;
        return this;
    }

    public IServiceRequest SetAnswer(IServiceAnswer<bool> answer)
    {
        this.answer = answer;
        return this;
    }

    protected override Message BuildRequestMessage()
    {
        Message message = Message.Create(StringDecoder.GetString(28931601), new object[] { });
        message.Add(GetItemId());
        return message;
    }

    protected override void HandleResponse(Message response)
    {
        bool unlocked = response.GetBoolean(0U);
        onSuccess = delegate()
        {
            IServiceAnswer<bool> serviceAnswer = answer as IServiceAnswer<bool>;
            SetDone(true);
            SetProgress(1f);

            if (serviceAnswer != null && serviceAnswer.succeed != null)
            {
                serviceAnswer.succeed(unlocked);
            }

            if (_onComplete != null)
            {
                _onComplete(true);
            }
        };
    }
}
