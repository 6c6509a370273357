using UnityEngine;

/// <summary>
/// The parts of the nano beam's crosshair: its range indicator.
/// </summary>
[System.Serializable]
internal sealed class NanoBeamCrosshairInfo
{
    public GameObject RangeIndicator;
}
