using Svelto.Observer;

internal sealed class StatusObservable : Observable
{
    public StatusObservable()
    {
    }
}
