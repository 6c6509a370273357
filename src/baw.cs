/// <summary>
/// Base of the typed values: each kind converts from a plain object or from another value.
/// </summary>
internal abstract class baw
{
    private bool _state;

    public bool wns()
    {
        return _state;
    }

    public void wnt(bool state)
    {
        _state = state;
    }

    public abstract object GetValueObject();

    public abstract void __nc78ede453a33146a9fd7eafe(object source);

    public abstract baw Clone();

    public abstract agh GetKind();

    public abstract baw __n8cb76f6f4ceea183d523a52e(baw other);
}
