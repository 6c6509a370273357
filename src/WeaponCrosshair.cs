using UnityEngine;

/// <summary>
/// A weapon's crosshair: a copy of its prefab under the crosshair widget, which updates it each
/// frame. It shows while the weapon's object is in play; the weapon's behaviour is its state.
/// </summary>
internal abstract class WeaponCrosshair
{
    protected readonly WeaponBehaviour weaponState;

    private readonly GameObject _crosshair;
    private readonly GameObject _origin;

    protected WeaponCrosshair(GameObject crosshairPrefab, GameObject origin, CrosshairSpreadStepChecker stepChecker, CrosshairWidget widget)
    {
        _origin = origin;
        _crosshair = Object.Instantiate(crosshairPrefab, Vector3.zero, Quaternion.identity);
        _crosshair.transform.SetParent(widget.transform, false);
        weaponState = origin.GetComponentsInChildren<BaseWeapon>(true)[0].GetWeaponBehaviour();
        widget.Add(this);
    }

    internal virtual void UpdateCrosshair()
    {
        _crosshair.SetActive(_origin.activeInHierarchy);
    }
}
