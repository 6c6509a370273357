using UnityEngine;

/// <summary>
/// How a highlight tints a shader's materials: the colour property, its blue and red values, and
/// whether the emission is set too (to the blue value, whichever colour is shown).
/// </summary>
internal sealed class HighlightTint
{
    public readonly string propertyName;
    public readonly Color blue;
    public readonly Color red;
    public readonly Color emission;
    public readonly bool setsEmission;

    public HighlightTint(string propertyName, Color blue, Color red, bool setsEmission)
    {
        this.propertyName = propertyName;
        this.blue = blue;
        this.red = red;
        emission = blue;
        this.setsEmission = setsEmission;
    }

    public HighlightTint(string propertyName, Color blue, Color red) : this(propertyName, blue, red, false)
    {
    }
}
