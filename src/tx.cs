internal abstract class tx : baw
{
    public abstract double jbz();
}
