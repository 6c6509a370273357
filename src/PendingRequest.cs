internal sealed class PendingRequest : RequestBase
{
    private RequestTarget target;

    private string name;

    private bool pending;
    public PendingRequest()
    {
    }
    public RequestTarget GetTarget()
    {
        return this.target;
    }
    public void SetTarget(RequestTarget target)
    {
        this.target = target;
    }
    public string GetName()
    {
        return this.name;
    }
    public void SetName(string name)
    {
        this.name = name;
    }
    public bool IsPending()
    {
        return this.pending;
    }
    public void SetPending(bool pending)
    {
        this.pending = pending;
    }
    public override RequestKind GetRequestKind()
    {
        return RequestKind.Update;
    }
}
