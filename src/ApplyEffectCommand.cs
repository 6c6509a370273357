using System.Collections.Generic;
using UnityEngine;
using Svelto.Command;
using Svelto.Factories;


using Svelto.DataStructures;
using Svelto.IoC;

internal sealed class ApplyEffectCommand : ICommand, IInjectableCommand {
    ApplyEffectDependency payload;
    EffectDisplay effects;
    EffectTargeting targeting;
    ActorIndexer actors;

    [Inject] internal EffectDisplay Effects { private get { return effects; } set { effects = value; } }
    [Inject] internal EffectTargeting Targeting { private get { return targeting; } set { targeting = value; } }
    [Inject] public ActorIndexer Actors { private get { return actors; } set { actors = value; } }

    /// <summary>
    /// The payload is cast with "as", so anything other than an ApplyEffectDependency becomes null and Execute then
    /// throws.
    /// </summary>
    public ICommand Inject(object dependency) {
        payload = dependency as ApplyEffectDependency;
        return this;
    }

    public void Execute() {
        // With no Heals entries nothing runs, so no targeting lookup is made.
        if (payload.Heals.Count > 0) {
            Dictionary<int, TargetingResult> targets = Targeting.Target(payload.ActorId, payload.Heals);
            int actorIndex = Actors.GetMachineId(TargetType.Player, payload.ActorId);
            Effects.Show(targets, actorIndex, payload.Duration);
        }
    }
}
