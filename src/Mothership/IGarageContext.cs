namespace Mothership
{
    /// <summary>
    /// The garage the screen belongs to.
    /// </summary>
    internal interface IGarageContext
    {
    }
}
