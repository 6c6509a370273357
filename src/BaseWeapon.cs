using UnityEngine;

/// <summary>
/// A weapon cube's working part: its kind, the damage of a hit, its range, the push of its recoil
/// and its effects. It makes the behaviour that fires it, and hands that on as the fire timing of
/// the FireTimingMonoBehaviour beside it.
/// </summary>
internal class BaseWeapon : MonoBehaviour
{
    public WeaponCategory category;
    public int damage;
    public float range = 100f;
    public float recoilForce;
    public WeaponEffects effects = new WeaponEffects();

    private WeaponBehaviour _behaviour;

    public WeaponBehaviour GetWeaponBehaviour()
    {
        if (_behaviour == null)
        {
            _behaviour = CreateBehaviour();
        }
        return _behaviour;
    }

    protected virtual WeaponBehaviour CreateBehaviour()
    {
        switch (category)
        {
            case WeaponCategory.RailGun:
                return new RailGunWeapon(this);
            case WeaponCategory.PlasmaCannon:
                return new PlasmaCannonWeapon(this);
            default:
                return new LaserCannonWeapon(this);
        }
    }

    private void Awake()
    {
        Simulation.FireTimingMonoBehaviour timing = GetComponent<Simulation.FireTimingMonoBehaviour>();
        if (timing != null)
        {
            timing.fireTiming = GetWeaponBehaviour();
        }
    }
}
