internal abstract class aml : baw
{
    public abstract long pok();
}
