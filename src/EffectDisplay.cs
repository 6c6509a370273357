using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Shows the effects on a player's robot: each part a heal changed shows its new health, and a
/// part healed to full plays the repair animation, from the health it had up to full, over the
/// effect's time.
/// </summary>
internal sealed class EffectDisplay
{
    private readonly MachineHealthController _looks = new MachineHealthController();

    public void Show(Dictionary<int, TargetingResult> targets, int playerIndex, float duration)
    {
        foreach (TargetingResult target in targets.Values)
        {
            if (target == null)
            {
                continue;
            }
            foreach (BuffEntity part in target.Contributions.Keys)
            {
                int before = part.Health - part.LastHealAmount;
                Utility.Console.Log("Player " + playerIndex + " " + part.GetCube().cubeType.name + " at " + part.AnchorPoint.ToVector3() + ": healed " + before + " -> " + part.Health);
                if (part.Health == part.CubeMaxHealth)
                {
                    part.Health = before;
                    MachinePartDarkener repair = part.GetGameObject().AddComponent<MachinePartDarkener>();
                    repair.OnMachinePartDarkenerDestroyed += () => Utility.Console.Log("Player " + playerIndex + " " + part.GetCube().cubeType.name + " at " + part.AnchorPoint.ToVector3() + " repaired to " + part.Health);
                    repair.StartRepair(duration, part, _looks);
                    repair.PlayRepairAnimation();
                }
                else
                {
                    _looks.ApplyDamage(part);
                }
            }
        }
    }
}
