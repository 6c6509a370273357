/*
 * Posts Fabric audio events for a set of legs. UpdateFromLegs folds every leg that has a foot into
 * five state flags and averages their tiers into one snapped sound tier. It also moves a child
 * emitter object to the foot nearest the main camera. ApplyLegStates passes the flags to
 * per-action updaters, which compare each flag with the value from the previous call and post
 * start or stop events only when it changes. Event names come from static tables keyed 1, 5, 9 and
 * 11, so any lookup throws KeyNotFoundException until currentTier holds one of those keys.
 */
using System.Collections.Generic;
using Fabric;
using Simulation;
using Svelto.DataStructures;
using UnityEngine;
#pragma warning disable 0414
#pragma warning disable 1591
internal sealed class MechLegSoundPlayer
{
    /// <summary>
    /// Per-action event tables keyed by snapped tier; they are only read after the static
    /// constructor fills them.
    /// </summary>
    private static readonly Dictionary<int, string> tierSwitchEventNames;

    private static readonly Dictionary<int, string> jumpEventNames;

    private static readonly Dictionary<int, string> landEventNames;

    private static readonly Dictionary<int, string> walkLoopEventNames;

    private static readonly Dictionary<int, string> liftOffEventNames;

    private static readonly Dictionary<int, string> touchDownEventNames;

    private static readonly Dictionary<int, string> slideStartEventNames;

    private static readonly Dictionary<int, string> slideLoopEventNames;

    private static readonly Dictionary<int, string> brakeStartEventNames;

    private static readonly Dictionary<int, string> brakeEndEventNames;

    /// <summary>
    /// Child object that loop and one-shot events are posted on; UpdateFromLegs moves it to the
    /// nearest foot.
    /// </summary>
    private Transform soundEmitterTransform;

    /// <summary>
    /// Captured once from Camera.main at construction and used to pick the closest foot on each
    /// update.
    /// </summary>
    private Transform listenerTransform;

    /// <summary>
    /// Name of the walk loop now playing, or null; StopWalkLoop stops this exact event even if the
    /// tier has changed since it started.
    /// </summary>
    private string currentWalkLoopEventName;

    private string currentSlideLoopEventName;

    /// <summary>
    /// These flags keep the previous call's combined state, so the updaters can tell a rising edge
    /// from a falling one.
    /// </summary>
    private bool isWalking;

    private bool isLiftingOff;

    private bool isTouchingDown;

    private bool isSliding;

    private bool isBraking;

    /// <summary>
    /// Stays -1 until an update sees a leg with a foot; after that it is 1, 5, 9, 11, or a value
    /// below 1 that SnapTierToSoundTier leaves unchanged.
    /// </summary>
    private int currentTier = -1;

    /// <summary>
    /// Step index of the last leg step that played a jump or land sound; this one field is shared
    /// by all legs.
    /// </summary>
    private int lastStepIndex = -1;

    /// <summary>
    /// Camera.main must exist here because its transform is read; the emitter gets zero local
    /// offset, so it starts at the root's position.
    /// </summary>
    public MechLegSoundPlayer(GameObject root)
    {
        GameObject obj = new GameObject("Crosshair Telegraph Step Indicator Object");
        soundEmitterTransform = obj.transform;
        soundEmitterTransform.parent = root.transform;
        soundEmitterTransform.localPosition = Vector3.zero;
        soundEmitterTransform.localRotation = Quaternion.identity;
        listenerTransform = UnityEngine.Camera.main.transform;
    }

    /// <summary>
    /// Builds all ten tables with the same four keys, so each table covers exactly the tiers above
    /// 0 that SnapTierToSoundTier can produce.
    /// </summary>
    static MechLegSoundPlayer()
    {
        Dictionary<int, string> dictionary = new Dictionary<int, string>();
        dictionary.Add(1, "tx_mech_crosshair_weapon_burst_t1");
        dictionary.Add(5, "tx_mech_crosshair_weapon_burst_t5");
        dictionary.Add(9, "tx_mech_crosshair_weapon_burst_t9");
        dictionary.Add(11, "tx_mech_crosshair_weapon_burst_t11");
        tierSwitchEventNames = dictionary;
        dictionary = new Dictionary<int, string>();
        dictionary.Add(1, "sfx_mech_crosshair_weapon_begin_t1");
        dictionary.Add(5, "sfx_mech_crosshair_weapon_begin_t5");
        dictionary.Add(9, "sfx_mech_crosshair_weapon_begin_t9");
        dictionary.Add(11, "sfx_mech_crosshair_weapon_begin_t11");
        jumpEventNames = dictionary;
        dictionary = new Dictionary<int, string>();
        dictionary.Add(1, "sfx_mech_crosshair_weapon_minigun_begin_t1");
        dictionary.Add(5, "sfx_mech_crosshair_weapon_minigun_begin_t5");
        dictionary.Add(9, "sfx_mech_crosshair_weapon_minigun_begin_t9");
        dictionary.Add(11, "sfx_mech_crosshair_weapon_minigun_begin_t11");
        landEventNames = dictionary;
        dictionary = new Dictionary<int, string>();
        dictionary.Add(1, "sfx_mech_crosshair_weapon_loop_t1");
        dictionary.Add(5, "sfx_mech_crosshair_weapon_loop_t5");
        dictionary.Add(9, "sfx_mech_crosshair_weapon_loop_t9");
        dictionary.Add(11, "sfx_mech_crosshair_weapon_loop_t11");
        walkLoopEventNames = dictionary;
        dictionary = new Dictionary<int, string>();
        dictionary.Add(1, "sfx_mech_crosshair_weapon_background_loop_t1");
        dictionary.Add(5, "sfx_mech_crosshair_weapon_background_loop_t5");
        dictionary.Add(9, "sfx_mech_crosshair_weapon_background_loop_t9");
        dictionary.Add(11, "sfx_mech_crosshair_weapon_background_loop_t11");
        liftOffEventNames = dictionary;
        dictionary = new Dictionary<int, string>();
        dictionary.Add(1, "sfx_mech_crosshair_weapon_background_loop_minigun_t1");
        dictionary.Add(5, "sfx_mech_crosshair_weapon_background_loop_minigun_t5");
        dictionary.Add(9, "sfx_mech_crosshair_weapon_background_loop_minigun_t9");
        dictionary.Add(11, "sfx_mech_crosshair_weapon_background_loop_minigun_t11");
        touchDownEventNames = dictionary;
        dictionary = new Dictionary<int, string>();
        dictionary.Add(1, "sfx_mech_crosshair_weapon_minigun_loop_t1");
        dictionary.Add(5, "sfx_mech_crosshair_weapon_minigun_loop_t5");
        dictionary.Add(9, "sfx_mech_crosshair_weapon_minigun_loop_t9");
        dictionary.Add(11, "sfx_mech_crosshair_weapon_minigun_loop_t11");
        slideStartEventNames = dictionary;
        dictionary = new Dictionary<int, string>();
        dictionary.Add(1, "sfx_mech_crosshair_weapon_plasmacannon_loop_t1");
        dictionary.Add(5, "sfx_mech_crosshair_weapon_plasmacannon_loop_t5");
        dictionary.Add(9, "sfx_mech_crosshair_weapon_plasmacannon_loop_t9");
        dictionary.Add(11, "sfx_mech_crosshair_weapon_plasmacannon_loop_t11");
        slideLoopEventNames = dictionary;
        dictionary = new Dictionary<int, string>();
        dictionary.Add(1, "sfx_mech_crosshair_weapon_end_t1");
        dictionary.Add(5, "sfx_mech_crosshair_weapon_end_t5");
        dictionary.Add(9, "sfx_mech_crosshair_weapon_end_t9");
        dictionary.Add(11, "sfx_mech_crosshair_weapon_end_t11");
        brakeStartEventNames = dictionary;
        dictionary = new Dictionary<int, string>();
        dictionary.Add(1, "sfx_mech_crosshair_weapon_overheat_warning_t1");
        dictionary.Add(5, "sfx_mech_crosshair_weapon_overheat_warning_t5");
        dictionary.Add(9, "sfx_mech_crosshair_weapon_overheat_warning_t9");
        dictionary.Add(11, "sfx_mech_crosshair_weapon_overheat_warning_t11");
        brakeEndEventNames = dictionary;
    }

    public void StopAllSounds()
    {
        StopWalkLoop();
        StopSlideLoop();
    }

    /// <summary>
    /// Throws KeyNotFoundException while currentTier is -1 or any other value that is not a table
    /// key.
    /// </summary>
    public void PostTierSound(GameObject target)
    {
        Fabric.EventManager.Instance.PostEvent(tierSwitchEventNames[currentTier], EventAction.PlaySound, null, target);
    }

    public void PlayJumpSound(CubeMechLeg leg, int currentStepCount, int maximumStepCount)
    {
        PlayStepSound(leg, jumpEventNames[currentTier], currentStepCount, maximumStepCount);
    }

    public void PlayLandSound(CubeMechLeg leg, int currentStepCount, int maximumStepCount)
    {
        PlayStepSound(leg, landEventNames[currentTier], currentStepCount, maximumStepCount);
    }

    /// <summary>
    /// Plays when the maximum step count is 1, or when at least one step has been counted and the
    /// leg's step index differs from the last one played. Example: index 3 after index 2 plays and
    /// records 3, and a second call with index 3 is skipped.
    /// </summary>
    private void PlayStepSound(CubeMechLeg leg, string eventName, int currentStepCount, int maximumStepCount)
    {
        if (maximumStepCount == 1 || (currentStepCount >= 1 && leg.GetStepState().stepIndex != lastStepIndex))
        {
            Fabric.EventManager.Instance.PostEvent(eventName, EventAction.PlaySound, null, leg.gameObject);
            lastStepIndex = leg.GetStepState().stepIndex;
        }
    }

    /// <summary>
    /// Stops any running walk loop first so two loops never overlap; with the tier still -1 nothing
    /// starts and the name stays null.
    /// </summary>
    private void StartWalkLoop()
    {
        StopWalkLoop();
        if (currentTier >= 0)
        {
            currentWalkLoopEventName = walkLoopEventNames[currentTier];
            // The tier switch event is posted before the loop event itself, as in StopWalkLoop,
            // PlayLiftOff and PlayTouchDown; the slide and brake paths do not post it.
            PostTierSound(soundEmitterTransform.gameObject);
            Fabric.EventManager.Instance.PostEvent(currentWalkLoopEventName, EventAction.PlaySound, null, soundEmitterTransform.gameObject);
        }
    }

    private void StopWalkLoop()
    {
        if (currentWalkLoopEventName != null)
        {
            PostTierSound(soundEmitterTransform.gameObject);
            Fabric.EventManager.Instance.PostEvent(currentWalkLoopEventName, EventAction.StopSound, null, soundEmitterTransform.gameObject);
            // Clearing the name turns a second stop into a no-op.
            currentWalkLoopEventName = null;
        }
    }

    private void PlayLiftOff()
    {
        PostTierSound(soundEmitterTransform.gameObject);
        Fabric.EventManager.Instance.PostEvent(liftOffEventNames[currentTier], EventAction.PlaySound, null, soundEmitterTransform.gameObject);
    }

    private void PlayTouchDown()
    {
        PostTierSound(soundEmitterTransform.gameObject);
        Fabric.EventManager.Instance.PostEvent(touchDownEventNames[currentTier], EventAction.PlaySound, null, soundEmitterTransform.gameObject);
    }

    private void PlayBrakeStart()
    {
        Fabric.EventManager.Instance.PostEvent(brakeStartEventNames[currentTier], EventAction.PlaySound, null, soundEmitterTransform.gameObject);
    }

    private void PlayBrakeEnd()
    {
        Fabric.EventManager.Instance.PostEvent(brakeEndEventNames[currentTier], EventAction.PlaySound, null, soundEmitterTransform.gameObject);
    }

    /// <summary>
    /// Like the walk loop, it stops any previous slide loop first, then posts the loop event and
    /// the one-shot start event for the same tier.
    /// </summary>
    private void StartSlideLoop()
    {
        StopSlideLoop();
        if (currentTier >= 0)
        {
            currentSlideLoopEventName = slideLoopEventNames[currentTier];
            Fabric.EventManager.Instance.PostEvent(currentSlideLoopEventName, EventAction.PlaySound, null, soundEmitterTransform.gameObject);
            Fabric.EventManager.Instance.PostEvent(slideStartEventNames[currentTier], EventAction.PlaySound, null, soundEmitterTransform.gameObject);
        }
    }

    private void StopSlideLoop()
    {
        if (currentSlideLoopEventName != null)
        {
            Fabric.EventManager.Instance.PostEvent(currentSlideLoopEventName, EventAction.StopSound, null, soundEmitterTransform.gameObject);
            currentSlideLoopEventName = null;
        }
    }

    /// <summary>
    /// Legs without a foot transform are skipped for the flags, tier average and distance. With none
    /// left the tier stays as it was.
    /// </summary>
    public void UpdateFromLegs(FasterList<CubeMechLeg> legs)
    {
        // The camera position is read once per call; each flag below ends up true if any leg with
        // a foot reports that state.
        Vector3 listenerPosition = listenerTransform.position;
        bool walking = false;
        bool liftingOff = false;
        bool touchingDown = false;
        bool sliding = false;
        bool braking = false;
        float tierSum = 0f;
        int tierCount = 0;
        float closestSqrDistance = float.MaxValue;
        CubeMechLeg closestLeg = null;
        for (int i = 0; i < legs.Count; i++)
        {
            CubeMechLeg leg = legs[i];
            LegState legState = leg.GetLegState();
            LegStepState stepState = leg.GetStepState();
            if (leg.footTransform == null)
            {
                continue;
            }
            // A leg counts as walking when it is not idle, or when its step is lifting without
            // being planted.
            walking |= !legState.isIdle || (stepState.isLifting && !stepState.isPlanted);
            liftingOff |= legState.isJumping;
            // Touch-down needs both a landed leg and a step that is in its touching-down phase.
            touchingDown |= legState.HasLanded() && stepState.isTouchingDown;
            sliding |= legState.Sliding;
            braking |= legState.isBraking;
            tierSum += leg.tier;
            tierCount++;
            // Squared distances are enough to pick the nearest foot and avoid a square root.
            float sqrDistance = (leg.footTransform.position - listenerPosition).sqrMagnitude;
            if (sqrDistance < closestSqrDistance)
            {
                closestSqrDistance = sqrDistance;
                closestLeg = leg;
            }
        }
        if (tierCount > 0)
        {
            // Example: tiers 3, 6 and 7 average 5.33, round to 5 and stay 5. Tiers 2 and 3 average
            // 2.5, which Mathf.RoundToInt rounds to the even 2, and the snap then makes it 1.
            currentTier = Mathf.RoundToInt(tierSum / tierCount);
            SnapTierToSoundTier();
        }
        if (closestLeg != null)
        {
            soundEmitterTransform.position = closestLeg.GetFootPosition();
        }
        if (legs.Count == 0)
        {
            walking = false;
            sliding = false;
        }
        // Called even when no leg qualified, so all-false flags end any walk loop, slide loop or
        // braking still running.
        ApplyLegStates(walking, liftingOff, touchingDown, sliding, braking);
    }

    private void ApplyLegStates(bool walking, bool liftingOff, bool touchingDown, bool sliding, bool braking)
    {
        // Lift-off overrides walking, so the walk loop stops while any leg is jumping.
        if (liftingOff)
        {
            walking = false;
        }
        UpdateWalkLoop(walking);
        UpdateLiftOff(liftingOff);
        UpdateTouchDown(touchingDown);
        UpdateSlideLoop(sliding);
        UpdateBraking(braking);
    }

    /// <summary>
    /// Starts the loop on a false-to-true change and stops it on true-to-false; a repeat of the
    /// same value only stores it.
    /// </summary>
    private void UpdateWalkLoop(bool walking)
    {
        if (!isWalking && walking)
        {
            isWalking = walking;
            StartWalkLoop();
        }
        else if (isWalking && !walking)
        {
            isWalking = walking;
            StopWalkLoop();
        }
        isWalking = walking;
    }

    /// <summary>
    /// One-shot sound that plays once per rising edge, so the flag must go false before it can play
    /// again.
    /// </summary>
    private void UpdateLiftOff(bool liftingOff)
    {
        if (!isLiftingOff && liftingOff)
        {
            isLiftingOff = liftingOff;
            PlayLiftOff();
        }
        isLiftingOff = liftingOff;
    }

    private void UpdateTouchDown(bool touchingDown)
    {
        if (!isTouchingDown && touchingDown)
        {
            isTouchingDown = touchingDown;
            PlayTouchDown();
        }
        isTouchingDown = touchingDown;
    }

    private void UpdateSlideLoop(bool sliding)
    {
        if (!isSliding && sliding)
        {
            isSliding = sliding;
            StartSlideLoop();
        }
        else if (isSliding && !sliding)
        {
            isSliding = sliding;
            StopSlideLoop();
        }
        isSliding = sliding;
    }

    /// <summary>
    /// Brake start and brake end are both one-shots, posted on the rising and falling edges.
    /// </summary>
    private void UpdateBraking(bool braking)
    {
        if (!isBraking && braking)
        {
            isBraking = braking;
            PlayBrakeStart();
        }
        else if (isBraking && !braking)
        {
            isBraking = braking;
            PlayBrakeEnd();
        }
        isBraking = braking;
    }

    /// <summary>
    /// Folds 1-4 to 1, 5-8 to 5, 9-10 to 9 and anything above 10 to 11, matching the table keys;
    /// values below 1 are left unchanged.
    /// </summary>
    private void SnapTierToSoundTier()
    {
        if (currentTier >= 1 && currentTier <= 4)
        {
            currentTier = 1;
        }
        else if (currentTier >= 5 && currentTier <= 8)
        {
            currentTier = 5;
        }
        else if (currentTier >= 9 && currentTier <= 10)
        {
            currentTier = 9;
        }
        else if (currentTier > 10)
        {
            currentTier = 11;
        }
    }
}
