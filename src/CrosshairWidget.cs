using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The HUD's crosshair widget: the parts of the nano beam's crosshair, and the crosshairs made for
/// it, which it updates each frame.
/// </summary>
internal sealed class CrosshairWidget : MonoBehaviour
{
    public NanoBeamCrosshairInfo NanoBeamCrosshair = new NanoBeamCrosshairInfo();

    private readonly List<WeaponCrosshair> _crosshairs = new List<WeaponCrosshair>();

    internal void Add(WeaponCrosshair crosshair)
    {
        _crosshairs.Add(crosshair);
    }

    private void Update()
    {
        foreach (WeaponCrosshair crosshair in _crosshairs)
        {
            crosshair.UpdateCrosshair();
        }
    }
}
