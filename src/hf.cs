internal abstract class hf : baw
{
    public abstract char fci();
}
