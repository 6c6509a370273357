using System.Collections.Generic;
using Svelto.DataStructures;
using Svelto.ES.Legacy;
using Svelto.IoC;
using Svelto.ServiceLayer;
using Svelto.Ticker;
using UnityEngine;

/// <summary>
/// The robots' health. The cubes a hit damages become the healing system's targets; once a robot
/// has gone the regeneration delay without a hit, each second its damaged cubes regain the
/// regeneration's health, spread by the healing system and applied as a heal effect. The settings
/// come from the game services once the framework is initialized; until then nothing regenerates.
/// </summary>
internal sealed class HealthEngine : IEngine, ITickable, IInjectionAware, Svelto.Context.IWaitForFrameworkInitialization
{
    private const float RepairTime = 0.5f;

    private readonly Dictionary<int, float> _lastHit = new Dictionary<int, float>();
    private AutoRegenHealthSettingsData _settings;

    [Inject]
    internal IServiceRequestFactory RequestFactory { private get; set; }

    [Inject]
    internal HealingSystem Healing { private get; set; }

    [Inject]
    internal EventBus Events { private get; set; }

    [Inject]
    internal ActorIndexer Actors { private get; set; }

    [Inject]
    internal IObjectBuilder Builder { private get; set; }

    void IInjectionAware.OnDependenciesInjected()
    {
        Events.AddHitListener(OnHit);
    }

    void Svelto.Context.IWaitForFrameworkInitialization.OnFrameworkInitialized()
    {
        RequestFactory.Create<IAutoRegenRequestMarker>().SetAnswer(new ServiceAnswer<AutoRegenHealthSettingsData>(settings =>
        {
            _settings = settings;
            Utility.Console.Log("Health regeneration: " + settings.HealthPerSecond + " a second, " + settings.Delay + " s after a hit");
        })).Execute();
    }

    private void OnHit(int targetType, int index, FasterList<BuffEntity> cubes)
    {
        if ((TargetType)targetType != TargetType.Player)
        {
            return;
        }
        _lastHit[index] = Time.time;
        Healing.RefreshTargets(new FasterList<BuffEntity>(), cubes, TargetType.Player, index);
        Healing.GetTargets(TargetType.Player, index).RemoveWhere(cube => !cube.IsActive());
    }

    public void Tick(float deltaSec)
    {
        if (_settings == null)
        {
            return;
        }
        foreach (int index in new List<int>(_lastHit.Keys))
        {
            if (Time.time - _lastHit[index] < _settings.Delay || !Healing.HasTargets(TargetType.Player, index))
            {
                continue;
            }
            _lastHit[index] += 1f;
            var healed = new Dictionary<BuffEntity, int>();
            Healing.HealTargetsAt(TargetType.Player, index, _settings.HealthPerSecond, ref healed);
            var heals = new List<HealEntry>();
            Healing.CollectHealEntries(index, healed, heals);
            int actorId = Actors.GetActorId(TargetType.Player, index);
            Builder.Build<ApplyEffectCommand>().Inject(new ApplyEffectDependency { ActorId = actorId, Heals = heals, Duration = RepairTime }).Execute();
            var healedParts = new FasterList<BuffEntity>();
            foreach (BuffEntity part in healed.Keys)
            {
                healedParts.Add(part);
            }
            Healing.RemoveHealedTargets(new FasterList<BuffEntity>(), healedParts, TargetType.Player, index);
        }
    }
}
