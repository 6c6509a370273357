using ExitGames.Client.Photon;
using Svelto.IoC;
using UnityEngine;

/// <summary>
/// Hands the game server's weapon events of other players to WeaponFireController to replay: a
/// shot (parameter 0 is 0) or a beam (1) from the weapon in the shooter's cell (2, three bytes),
/// by the shooter of the index in 1, whose robot's centre was at 3 (three floats). A shot recoils
/// when 4 is set; a beam starts when 5 is set, and names its shooter by actor id. It hears them
/// through the match's session until the battle ends.
/// </summary>
internal sealed class WeaponFireEventHandler : MatchEventHandler
{
    public const byte Code = 20;

    [Inject]
    internal WeaponFireController WeaponFire { private get; set; }

    [Inject]
    internal ActorIndexer Actors { private get; set; }

    public override int GetCode()
    {
        return Code;
    }

    public override void OnGamePlayerEvent(EventData eventData)
    {
        int shooter = (int)eventData.Parameters[1];
        byte[] cell = (byte[])eventData.Parameters[2];
        float[] centre = (float[])eventData.Parameters[3];
        var slot = new Byte3(cell[0], cell[1], cell[2]);
        var centrePoint = new Vector3(centre[0], centre[1], centre[2]);
        if ((int)eventData.Parameters[0] == 0)
        {
            WeaponFire.FireWeapon(TargetType.Player, new HealEntry { shooterIndex = shooter, weaponSlot = slot }, (bool)eventData.Parameters[4], slot, shooter, centrePoint);
        }
        else
        {
            WeaponFire.FireBeamWeapon(slot, Actors.GetActorId(TargetType.Player, shooter), false, slot, shooter, centrePoint, false, (bool)eventData.Parameters[5], TargetType.Player);
        }
    }
}
