using Svelto.ServiceLayer;

/// <summary>
/// A request that keeps a value of the match for the session (in SessionStorage) and reports
/// success; its answer is optional.
/// </summary>
internal abstract class SessionStorageRequest<T> : IServiceRequest<T>, IAnswerOnComplete
{
    private T _value;
    private IServiceAnswer _answer;

    public void Inject(T value)
    {
        _value = value;
    }

    public IServiceRequest SetAnswer(IServiceAnswer answer)
    {
        _answer = answer;
        return this;
    }

    public void Execute()
    {
        Store(_value);
        if (_answer != null && _answer.succeed != null)
        {
            _answer.succeed();
        }
    }

    protected abstract void Store(T value);
}
