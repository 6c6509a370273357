/*
 * Crosshair view that runs the base crosshair update and then shows or hides the nano beam range
 * indicator, following the weapon state's range-indicator flag on every update.
 */
using UnityEngine;
#pragma warning disable 0414
#pragma warning disable 1591
internal sealed class NanoBeamCrosshairView : WeaponCrosshair
{
    private NanoBeamCrosshairInfo nanoBeamCrosshairInfo;

    public NanoBeamCrosshairView(GameObject crosshairPrefab, GameObject origin, CrosshairSpreadStepChecker stepChecker, CrosshairWidget widget) : base(crosshairPrefab, origin, stepChecker, widget)
    {
        nanoBeamCrosshairInfo = widget.NanoBeamCrosshair;
    }

    internal override void UpdateCrosshair()
    {
        base.UpdateCrosshair();
        nanoBeamCrosshairInfo.RangeIndicator.SetActive(weaponState.IsRangeIndicatorEnabled());
    }
}
