namespace Mothership
{
    internal sealed class MothershipPropActivator
    {
    }
}
