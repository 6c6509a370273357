using UnityEngine;

/// <summary>
/// The electroplate cube's shield. It starts full, and stands in the way of the damage its cube
/// takes until it is spent; at zero it plays the zero-shields sound and starts the alert loop.
/// Once the cube has gone its charging-disabled time (as set at the start or the last level-up)
/// without a hit, the shield recharges over the recharge time with the recharge sound, and when
/// full the sounds stop. The cube's glow follows the charge.
/// </summary>
internal sealed class ShieldController
{
    private readonly ElectroplateCube _plate;
    private IDependencySource _shields;
    private float _charge = 1f;
    private float _chargeDelay;
    private float _lastHit;
    private bool _recharging;
    private bool _spent;
    private bool _glowing;

    public ShieldController(ElectroplateCube plate)
    {
        _plate = plate;
    }

    public void OnStart(GameEventBus events, BaseStatus status, ActorIndexer actors, IDependencySource shields, IBuffsReceiver buffs)
    {
        _shields = shields;
        _chargeDelay = _plate.chargingDisabledTime;
        shields.AddShield(_plate, this);
        _plate.AddUpdateCallback(Tick);
    }

    public void LevelUp(OverclockerLevelData data)
    {
        _chargeDelay = _plate.chargingDisabledTime;
        Utility.Console.Log("Electroplate shield recharges " + _chargeDelay + " s after a hit");
    }

    public void OnEnable()
    {
        _plate.AddUpdateCallback(Tick);
    }

    public void OnDisable()
    {
        _plate.RemoveUpdateCallback(Tick);
    }

    public void OnDestroy()
    {
        _shields.RemoveShield(_plate);
        _plate.StopRechargingSound();
        _plate.StopZeroShieldWarningLoop();
    }

    /// <summary>
    /// Takes what it can of the damage, the cube's health in shield points, and answers the rest.
    /// </summary>
    public int Absorb(BuffEntity cube, int damage)
    {
        int points = Mathf.CeilToInt(_charge * cube.CubeMaxHealth);
        int taken = Mathf.Min(points, damage);
        _charge = Mathf.Max(0f, _charge - taken / (float)cube.CubeMaxHealth);
        _lastHit = Time.time;
        _plate.UpdateShields(_charge);
        if (_recharging)
        {
            _recharging = false;
            _plate.StopRechargingSound();
        }
        Utility.Console.Log("Electroplate shield takes " + taken + ", charge " + _charge.ToString("P0"));
        if (_charge == 0f && !_spent)
        {
            _spent = true;
            _plate.PlayZeroShieldsSound();
            _plate.PlayZeroShieldWarningLoop();
        }
        return damage - taken;
    }

    private void Tick()
    {
        // The cube collects its glowing materials at its start, before its first update.
        if (!_glowing)
        {
            _glowing = true;
            _plate.UpdateShields(_charge);
        }
        if (_charge >= 1f || Time.time - _lastHit < _chargeDelay)
        {
            return;
        }
        if (!_recharging)
        {
            _recharging = true;
            _plate.StartRechargingSound();
            Utility.Console.Log("Electroplate shield recharging");
        }
        _charge = Mathf.Min(1f, _charge + Time.deltaTime / _plate.rechargeTime);
        _plate.UpdateShields(_charge);
        if (_charge >= 1f)
        {
            _recharging = false;
            _plate.StopRechargingSound();
            if (_spent)
            {
                _spent = false;
                _plate.StopZeroShieldWarningLoop();
            }
            Utility.Console.Log("Electroplate shield full");
        }
    }
}
