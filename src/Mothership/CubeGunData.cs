namespace Mothership
{
    /// <summary>
    /// The cube gun's settings.
    /// </summary>
    internal sealed class CubeGunData
    {
    }
}
