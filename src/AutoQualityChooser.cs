using UnityEngine;

/// <summary>
/// Picks the graphics quality level from the two levels the server suggests for this player.
/// </summary>
internal sealed class AutoQualityChooser
{
    public static int QualityLevel { get; private set; }

    public void CalculateQualityLevels(int suggested, int minimum)
    {
        QualityLevel = Mathf.Max(suggested, minimum);
        Utility.Console.Log("Quality level " + QualityLevel);
    }
}
