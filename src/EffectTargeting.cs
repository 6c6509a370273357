using System.Collections.Generic;
using Svelto.IoC;

/// <summary>
/// Targets an effect: each heal goes to the part of the player's robot it names, through the
/// healing system. Answers, by part, what the heal did: null where the part is gone or the heal
/// changed nothing.
/// </summary>
internal sealed class EffectTargeting
{
    [Inject]
    internal TargetEntryCache Machines { private get; set; }

    [Inject]
    internal HealingSystem Healing { private get; set; }

    [Inject]
    internal ActorIndexer Actors { private get; set; }

    public Dictionary<int, TargetingResult> Target(int actorId, List<HealEntry> heals)
    {
        int index = Actors.GetMachineId(TargetType.Player, actorId);
        PlayerMachineSet machine = Machines.Get(TargetType.Player, index);
        var results = new Dictionary<int, TargetingResult>();
        foreach (HealEntry heal in heals)
        {
            WeaponMount mount = machine.GetMount(new Byte3((byte)heal.PlayerId, (byte)(heal.PlayerId >> 8), (byte)(heal.PlayerId >> 16)));
            results[heal.PlayerId] = Healing.HealTarget(index, mount == null ? null : mount.GetRangeData(), heal.HealAmount, false, 0);
        }
        return results;
    }
}
