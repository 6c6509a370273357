using System.Collections.Generic;
using Simulation.Hardware.Weapons;
using UnityEngine;

/// <summary>
/// The local player's weapon input in practice battles, as in the others, and the bots' fire: while
/// a bot's fire input is held its robot's weapons fire at the bot's aim point.
/// </summary>
internal sealed class AIWeaponInputController : WeaponInputController
{
    private readonly Dictionary<int, (AIInputWrapper, AIWeaponRaycast)> _bots = new Dictionary<int, (AIInputWrapper, AIWeaponRaycast)>();
    private readonly Dictionary<int, float> _firingSince = new Dictionary<int, float>();

    public void AddBot(int index, AIInputWrapper input, AIWeaponRaycast aim)
    {
        _bots[index] = (input, aim);
    }

    public override void Tick(float deltaSec)
    {
        base.Tick(deltaSec);
        foreach (KeyValuePair<int, (AIInputWrapper, AIWeaponRaycast)> bot in _bots)
        {
            if (bot.Value.Item1.fire1 <= 0f)
            {
                _firingSince.Remove(bot.Key);
                continue;
            }
            if (!_firingSince.ContainsKey(bot.Key))
            {
                _firingSince[bot.Key] = Time.time;
            }
            FireRobot(bot.Key, _firingSince[bot.Key], bot.Value.Item2.aimPoint);
        }
    }
}
