using System.Collections.Generic;
using UnityEngine;
using Svelto.Command;
using Svelto.Factories;


using Svelto.DataStructures;
using Svelto.IoC;

internal sealed class ApplyEffectCommand : ICommand, IInjectableCommand {
    ayy payload;
    bpx effects;
    ql targeting;
    ActorIndexer selector;

    [Inject] internal bpx Effects { private get { return effects; } set { effects = value; } }
    [Inject] internal ql Targeting { private get { return targeting; } set { targeting = value; } }
    [Inject] public ActorIndexer Selector { private get { return selector; } set { selector = value; } }

    /// <summary>
    /// The payload is cast with "as", so anything other than an ayy becomes null and Execute then
    /// throws.
    /// </summary>
    public ICommand Inject(object dependency) {
        payload = dependency as ayy;
        return this;
    }

    public void Execute() {
        // With no vyx entries nothing runs, so no targeting lookup is made.
        if (payload.vyx.Count > 0) {
            Dictionary<int, TargetingResult> targets = Targeting.ich(payload.vyw, payload.vyx);
            int actorIndex = Selector.GetMachineId(TargetType.Player, payload.vyw);
            Effects.abhx(targets, actorIndex, payload.vyy);
        }
    }
}
