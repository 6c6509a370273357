using UnityEngine;

/// <summary>
/// What a weapon does when it fires: it shows the shot leaving its muzzle, with the fire sound,
/// and pushes back the robot it recoils. It is the fire timing of its part: pointed at the object
/// the sound plays from, loaded again once its reload is over, and loaded at once when cleared.
/// </summary>
internal abstract class WeaponBehaviour : IEntityEvent
{
    protected readonly BaseWeapon weapon;

    private GameObject _target;
    private float _loadedAt;

    protected WeaponBehaviour(BaseWeapon weapon)
    {
        this.weapon = weapon;
        _target = weapon.gameObject;
    }

    public Transform Muzzle
    {
        get { return weapon.effects.MuzzleFlashLocation != null ? weapon.effects.MuzzleFlashLocation : weapon.transform; }
    }

    /// <summary>
    /// Where the muzzle is from the part's pivot, along the world's axes.
    /// </summary>
    public Vector3 GetPivotOffset()
    {
        return Muzzle.position - weapon.transform.position;
    }

    public virtual bool IsRangeIndicatorEnabled()
    {
        return false;
    }

    public void SetTargetObject(GameObject target)
    {
        _target = target;
    }

    public void ClearSettings()
    {
        _loadedAt = 0f;
    }

    public bool IsLoaded()
    {
        return Time.time >= _loadedAt;
    }

    public void Reload(float duration)
    {
        _loadedAt = Time.time + duration;
    }

    public void ApplyRecoil(Rigidbody body, Vector3 direction, Vector3 position)
    {
        body.AddForceAtPosition(-direction * weapon.recoilForce, position);
    }

    protected void ShowShot(string weaponName, bool isRemote)
    {
        Fabric.EventManager.Instance.PostEvent(weapon.effects.AudioFire, Fabric.EventAction.PlaySound, null, _target);
        Utility.Console.Log(weaponName + " of " + weapon.transform.root.name + " fires from " + Muzzle.position + (isRemote ? ", replayed" : ""));
    }
}
