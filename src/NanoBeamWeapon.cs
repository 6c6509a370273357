using UnityEngine;

/// <summary>
/// The nano beam's behaviour: it shows a beam from its muzzle to a point, and tells the crosshair
/// to show the range indicator while no other robot lies within its range ahead of it.
/// </summary>
internal sealed class NanoBeamWeapon : WeaponBehaviour, BeamSource
{
    private readonly Simulation.NanoBeam _beam;

    public NanoBeamWeapon(Simulation.NanoBeam beam) : base(beam)
    {
        _beam = beam;
    }

    public override bool IsRangeIndicatorEnabled()
    {
        int target;
        Byte3 cell;
        return !_beam.Aim.Cast(Muzzle.position, Muzzle.forward, weapon.range, weapon.transform.root.gameObject, out target, out cell);
    }

    public void ShowBeam(ShotInfo shot, Vector3 target)
    {
        ShowShot("Nano beam", !shot.isLocal);
        Utility.Console.Log("Nano beam " + (shot.isStarting ? "starts" : "goes on") + " towards " + target + (shot.isHit ? ", hitting" : ""));
    }
}
