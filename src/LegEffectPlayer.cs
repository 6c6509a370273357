/*
 * Starts and stops particle effects on a mech leg, one effect kind at a time. The jump and landing
 * methods clear their pending flags on the leg's step state, so each request plays once. Skidding
 * is stateful: skiddingEffectHidden decides whether particles restart, and isSkidding marks the
 * leg as skidding until StopSkiddingEffect resets both.
 */
using Simulation;
using UnityEngine;

sealed class LegEffectPlayer
{
    /// <summary>
    /// Lifts a playing effect 0.1 units above its transform's origin; StopEffect puts it back at
    /// zero.
    /// </summary>
    Vector3 effectOffset = new Vector3(0.0f, 0.1f, 0.0f);

    public void PlayJumpEffect(CubeMechLeg leg, Vector3 position)
    {
        PlayEffect(leg, position, MechLegEffects.Effect.JumpingEffect);
        leg.GetStepState().jumpEffectPending = false;
    }

    public void PlayLandingEffect(CubeMechLeg leg, Vector3 position)
    {
        PlayEffect(leg, position, MechLegEffects.Effect.LandingEffect);
        leg.GetStepState().landingEffectPending = false;
    }

    public void PlayWalkingEffect(CubeMechLeg leg, Vector3 position)
    {
        PlayEffect(leg, position, MechLegEffects.Effect.WalkingEffect);
    }

    public void PlaySkiddingEffect(CubeMechLeg leg, Vector3 position)
    {
        MechLegEffects effects = leg.legEffects;
        LegStepState state = leg.GetStepState();
        // Particles restart only on the change from hidden to skidding, so calling this every
        // frame while skidding keeps one continuous effect running.
        if (effects.skiddingEffectHidden)
        {
            PlayEffect(leg, position, MechLegEffects.Effect.SkiddingEffect);
        }
        effects.skiddingEffectHidden = false;
        if (!state.isSkidding)
        {
            state.isSkidding = true;
        }
    }

    public void StopSkiddingEffect(CubeMechLeg leg)
    {
        StopEffect(leg, MechLegEffects.Effect.SkiddingEffect);
        leg.legEffects.skiddingEffectHidden = true;
        leg.GetStepState().isSkidding = false;
    }

    void PlayEffect(CubeMechLeg leg, Vector3 position, MechLegEffects.Effect effect)
    {
        MechLegEffects effects = leg.legEffects;
        // Effect arrays and transforms are indexed by the enum's integer value, so their order
        // must match MechLegEffects.Effect.
        ParticleSystem[] systems = effects.particleSystems[(int)effect];
        effects.effectsTransform[(int)effect].localPosition = Vector3.zero + effectOffset;
        foreach (ParticleSystem particles in systems)
        {
            // Null slots in the array are skipped, so a missing system for one effect does not
            // stop the others.
            if (particles == null)
            {
                continue;
            }
            // A system that is still alive is stopped and cleared first, so a retrigger starts
            // fresh instead of piling up on old particles.
            if (particles.IsAlive(true))
            {
                particles.Stop(true);
                particles.Clear(true);
            }
            // Restarts the system, children included, at a tiny simulated time just before Play.
            particles.Simulate(0.0001f, true, true);
            particles.Play(true);
        }
    }

    void StopEffect(CubeMechLeg leg, MechLegEffects.Effect effect)
    {
        MechLegEffects effects = leg.legEffects;
        // Resets the lift that PlayEffect applied.
        effects.effectsTransform[(int)effect].localPosition = Vector3.zero;
        foreach (ParticleSystem particles in effects.particleSystems[(int)effect])
        {
            if (particles != null)
            {
                particles.Stop(true);
                particles.Clear(true);
            }
        }
    }
}
