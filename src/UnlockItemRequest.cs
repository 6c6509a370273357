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

    private void SetDone(bool a)
    {
        _isDone = a;
    }

    public float progress
    {
        get
        {
            return _progress;
        }
    }

    private void SetProgress(float a)
    {
        _progress = a;
    }

    public uint GetItemId()
    {
        return _itemId;
    }

    private void SetItemId(uint a)
    {
        _itemId = a;
    }

    public void Inject(uint a)
    {
        SetItemId(a);
    }

    public IAbstractTask OnComplete(Action<bool> a)
    {
        _onComplete += a;
        return this;
    }

    public IServiceRequest SetAnswer(IServiceAnswer<bool> a)
    {
        answer = a;
        return this;
    }

    protected override Message BuildRequestMessage()
    {
        Message a = Message.Create(StringDecoder.GetString(28931601), new object[] { });
        a.Add(GetItemId());
        return a;
    }

    protected override void HandleResponse(Message a)
    {
        bool b = a.GetBoolean(0U);
        onSuccess = delegate()
        {
            IServiceAnswer<bool> c = answer as IServiceAnswer<bool>;
            SetDone(true);
            SetProgress(1f);

            if (c != null && c.succeed != null)
            {
                c.succeed(b);
            }

            if (_onComplete != null)
            {
                _onComplete(true);
            }
        };
    }
}
