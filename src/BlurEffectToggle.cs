#pragma warning disable 0414
#pragma warning disable 1591
internal sealed class BlurEffectToggle
{
    public InterfaceBlurEffect BlurEffect;

    /// <summary>
    /// Does nothing if no blur effect is assigned.
    /// </summary>
    public void SetBlurEnabled(bool enabled)
    {
        if (BlurEffect != null)
        {
            BlurEffect.EnableEffects(enabled);
        }
    }
}
