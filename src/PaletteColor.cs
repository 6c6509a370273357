using UnityEngine;

/// <summary>
/// One palette entry: diffuse, specular and overlay colours, stored as bytes, and the premium flag.
/// </summary>
public sealed class PaletteColor
{
    public Color32 diffuse;
    public Color32 specular;
    public Color32 overlayColor;
    public bool isPremium;

    public PaletteColor(Color diffuse, Color specular, Color overlayColor, bool isPremium)
    {
        this.diffuse = diffuse;
        this.specular = specular;
        this.overlayColor = overlayColor;
        this.isPremium = isPremium;
    }
}
