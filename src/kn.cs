internal abstract class kn : baw
{
    public abstract float ggw();
}
