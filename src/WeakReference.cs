/// <summary>
/// Typed wrapper over System.WeakReference that exposes the target as T instead of object, with
/// constructors passing straight to the base.
/// </summary>
[System.Serializable]
public class WeakReference<T> : System.WeakReference where T : class
{
    public new T Target
    {
        // Returns null once collected; throws if a non-T object was set through the base type.
        get { return (T)base.Target; }
        set { base.Target = value; }
    }

    public WeakReference(T target) : base(target) { }
    public WeakReference(T target, bool trackResurrection) : base(target, trackResurrection) { }
    protected WeakReference(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) { }
} 
