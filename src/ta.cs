internal abstract class ta : baw
{
    public abstract byte ivn();
}
