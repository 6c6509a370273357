using UnityEngine;

/// <summary>
/// How a highlight tints a shader's materials: the colour property, its blue and red values, and
/// whether the emission is set too (to the blue value, whichever colour is shown).
/// </summary>
internal sealed class kl
{
    public readonly string ggo;
    public readonly Color ggp;
    public readonly Color ggq;
    public readonly Color ggt;
    public readonly bool ggu;

    public kl(string propertyName, Color blue, Color red, bool setsEmission)
    {
        ggo = propertyName;
        ggp = blue;
        ggq = red;
        ggt = blue;
        ggu = setsEmission;
    }

    public kl(string propertyName, Color blue, Color red) : this(propertyName, blue, red, false)
    {
    }
}
