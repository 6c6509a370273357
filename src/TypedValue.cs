/// <summary>
/// Base of the typed values: each kind converts from a plain object or from another value.
/// </summary>
internal abstract class TypedValue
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

    public abstract void SetFromObject(object source);

    public abstract TypedValue Clone();

    public abstract TypedValueKind GetKind();

    public abstract TypedValue SetFromValue(TypedValue other);
}
