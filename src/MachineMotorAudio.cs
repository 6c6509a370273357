/*
 * Drives the looping engine audio for a machine built from wheels. Start creates one emitter at
 * the rigidbody's centre of mass, starts the wheel-motor event there, and starts one spring event
 * for each wheel level from 1 to 6 that has motorized wheels. Update then refreshes the parameters
 * about every quarter second. It averages voltage, slip and RPM over the wheels and sends only
 * values that changed. A rise in grounded wheels fires a one-shot piston event, and OnDisable and
 * OnEnable stop and restart the loops once Start has run.
 */
using System.Linq;
using System.Collections.Generic;
using UnityEngine;
using Fabric;

public sealed class MachineMotorAudio : MonoBehaviour
{
    /// <summary>
    /// Empty until Start fills it, so Update's refresh block never runs before Start or when no
    /// wheels are found.
    /// </summary>
    private CubeWheel[] m_Wheels = new CubeWheel[0];
    /// <summary>
    /// Number of motorized wheels at each level, indexed by level - 1; it is fixed in Start and
    /// used both to average the spring parameters and to decide which spring events exist.
    /// </summary>
    private int[] m_LevelCount = new int[6];
    private CubeInstance[] m_WheelsInstances;

    private GameObject m_EmitterWheels;
    private string m_WheelsEventName = string.Empty;
    private string m_PistonsEventName = string.Empty;
    /// <summary>
    /// Indexed by level - 1 for levels 1 to 6 and filled by InitializeAudioPhases.
    /// </summary>
    private string[] m_SpringEventNames = new string[6] { string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty };
    /// <summary>
    /// The last values sent to the wheel event; each one is sent again only when the new value
    /// differs.
    /// </summary>
    private float m_Voltage;
    private float m_Slip;
    private float m_PistonSlip;
    /// <summary>
    /// Countdown in seconds to the next refresh. It starts at 0, so the first refresh happens on
    /// the second frame, after one decrement has made it negative.
    /// </summary>
    private float m_UpdateRate;
    private int m_GroundedWheels;
    /// <summary>
    /// Grounded-wheel count from the previous refresh, compared with m_GroundedWheels to detect
    /// landings.
    /// </summary>
    private int m_GroundedWheelsPrev;
    /// <summary>
    /// Set at the end of Start, so OnEnable, which Unity calls before Start, posts nothing on the
    /// first enable.
    /// </summary>
    private bool m_Initialized;
    private bool m_InitializedEmitters;
    /// <summary>
    /// Per-level accel and press values last sent, plus the mute state. A level's spring loop is
    /// stopped when its accel falls to the minimum and restarted when it leaves it.
    /// </summary>
    private float[] m_VoltageSprings = new float[6];
    private float[] m_SpeedSprings = new float[6];
    private bool[] m_SpringMuted = new bool[6];
    /// <summary>
    /// Parameters are clamped into this range, and an accel exactly at the minimum is how a silent
    /// spring is detected.
    /// </summary>
    private const float MOTOR_MIN_PARAM_VALUE = 0.0001f;
    private const float MOTOR_MAX_PARAM_VALUE = 0.9999f;
    /// <summary>
    /// Rolling windows of at most eight samples, which smooth the slip parameters over about two
    /// seconds of quarter-second refreshes.
    /// </summary>
    private Queue<float> m_RecentPistonSlip = new Queue<float>();
    private Queue<float> m_RecentWheelSlip = new Queue<float>();

    void Start()
    {
        // Must run first, because the PostEvent calls below read the event names it assigns.
        InitializeAudioPhases();

        m_Wheels = this.GetComponentsInChildren<CubeWheel>();
        m_WheelsInstances = new CubeInstance[m_Wheels.Length];

        if (m_Wheels.Length > 0)
        {
            m_EmitterWheels = new GameObject("Wheel Motor");
            Transform em = m_EmitterWheels.GetComponent<Transform>();
            em.parent = this.transform;
            // The single emitter sits at the centre of mass, so the wheel, spring and piston
            // events all play from one point.
            em.localPosition = this.GetComponent<Rigidbody>().centerOfMass;

            EventManager.Instance.PostEvent(m_WheelsEventName, EventAction.PlaySound, null,  m_EmitterWheels);
            m_InitializedEmitters = true;

            int level = 0;
            int sumlevels = 0;

            // Null entries are skipped but still count in m_Wheels.Length, so they lower the
            // average level.
            for (int i = 0, n = m_Wheels.Length; i < n; i++)
            {
                if (m_Wheels[i] != null)
                {
                    m_WheelsInstances[i] = m_Wheels[i].GetComponent<CubeInstance>();

                    level = m_Wheels[i].Level;
                    sumlevels += level;

                    if (level > 0 && level <= 6 && m_Wheels[i].motorized)
                    {
                        // Only the first motorized wheel of a level starts that level's spring
                        // loop and seeds its press parameter with that wheel's RPM doubled; later
                        // wheels only add to the count.
                        if (m_LevelCount[level - 1] == 0)
                        {
                            EventManager.Instance.PostEvent(m_SpringEventNames[level - 1], EventAction.PlaySound, null,  m_EmitterWheels);
                            EventManager.Instance.SetParameter(m_SpringEventNames[level - 1], FabricAudio.press, m_Wheels[i].GetRPM() * 2f, m_EmitterWheels);
                        }

                        m_LevelCount[level - 1]++;
                    }
                }
            }

            // For example, levels 1, 1 and 4 give 6 / 3 = 2.
            float averageLevel = (float)sumlevels / (float)m_Wheels.Length;

            EventManager.Instance.SetParameter(m_WheelsEventName, FabricAudio.RidgeLevel, averageLevel, m_EmitterWheels);
        }

        m_Initialized = true;
    }

    void Update()
    {
        const float UpdateRate = 0.25f;
        // The block runs once the countdown goes negative and then resets it to 0.25 s; every
        // other frame only counts down.
        if (m_UpdateRate < 0f && m_Wheels.Length > 0)
        {
            m_UpdateRate = UpdateRate;

            // Wheels engines audio parameters
            float totalSlip = 0f;
            float totalPistonSlip = 0f;

            float voltage = 0f;

            float[] voltageSprings = new float[6];
            float[] speedSprings = new float[6];

            m_GroundedWheels = 0;

            int i = 0;
            for (i = 0; i < m_Wheels.Length; i++)
            {
                CubeWheel wheel = m_Wheels[i];

                if (wheel != null && wheel.gameObject.activeSelf)
                {
                    // Voltage is divided by 2.5 times the wheel's maxRPM, made positive and
                    // doubled. A voltage of 250 with maxRPM 500 gives 250 / 1250 * 2 = 0.4.
                    float wheelVoltage = wheel.GetVoltage() / (wheel.maxRPM * 2.5f);
                    wheelVoltage = Mathf.Abs(wheelVoltage) * 2f;
                    voltage += wheelVoltage;

                    float wheelSpeed = wheel.GetRPM() * 2f;

                    // AddSlipValues adds into both totals through ref parameters.
                    wheel.AddSlipValues(ref totalSlip, ref totalPistonSlip);

                    int level = wheel.Level;
                    // Levels outside 1 to 6 have no spring, as in Start.
                    if (level > 0 && level <= 6)
                    {
                        voltageSprings[level - 1] += wheelVoltage;
                        speedSprings[level - 1] += wheelSpeed;
                    }

                    if (wheel.GetWheelOnGround())
                        m_GroundedWheels++;
                }
            }

            // Divided by the full wheel count, so inactive or null wheels pull the averages down.
            // For example, 0.4 and 0.8 over three wheels, one of them inactive, give 0.4.
            voltage = Mathf.Clamp(voltage / m_Wheels.Length, MOTOR_MIN_PARAM_VALUE, MOTOR_MAX_PARAM_VALUE);

            totalSlip = Mathf.Clamp(totalSlip / m_Wheels.Length, MOTOR_MIN_PARAM_VALUE, MOTOR_MAX_PARAM_VALUE);
            totalPistonSlip = Mathf.Clamp(totalPistonSlip / m_Wheels.Length, MOTOR_MIN_PARAM_VALUE, MOTOR_MAX_PARAM_VALUE);
            
            // The wheel slip average is queued in m_RecentPistonSlip and the piston slip average
            // in m_RecentWheelSlip; each is then replaced by the mean of its window.
            m_RecentPistonSlip.Enqueue(totalSlip);
            if (m_RecentPistonSlip.Count > 8)
                m_RecentPistonSlip.Dequeue();

            totalSlip = m_RecentPistonSlip.Average();

            m_RecentWheelSlip.Enqueue(totalPistonSlip);
            if (m_RecentWheelSlip.Count > 8)
                m_RecentWheelSlip.Dequeue();

            totalPistonSlip = m_RecentWheelSlip.Average();

            // Distinct wheel levels audio parameters
            bool anySpringPlayed = false;

            // Walks the levels from 6 down to 1. The highest level with wheels, and any empty
            // levels above it, stay unmuted, while every level below it is muted. Mute changes are
            // sent only when the stored state differs.
            for (i = 5; i >= 0; i--)
            {
                if (!anySpringPlayed)
                {
                    if (m_SpringMuted[i])
                    {
                        EventManager.Instance.SetParameter(m_SpringEventNames[i], FabricAudio.mute, 0f, m_EmitterWheels);
                        m_SpringMuted[i] = false;
                    }
                }
                else
                {
                    if (m_SpringMuted[i] == false)
                    {
                        EventManager.Instance.SetParameter(m_SpringEventNames[i], FabricAudio.mute, 1f, m_EmitterWheels);
                        m_SpringMuted[i] = true;
                    }
                }

                if (m_LevelCount[i] > 0)
                {
                    // Accel is the level's summed voltage, doubled and divided by its count of
                    // motorized wheels, while the sum includes every active wheel of that level.
                    float voltageSpring = Mathf.Clamp((voltageSprings[i] * 2f) / m_LevelCount[i], MOTOR_MIN_PARAM_VALUE, MOTOR_MAX_PARAM_VALUE);

                    if (m_VoltageSprings[i] != voltageSpring)
                    {
                        EventManager.Instance.SetParameter(m_SpringEventNames[i], FabricAudio.accel, voltageSpring, m_EmitterWheels);

                        // Hitting the clamp floor stops the loop, and leaving the floor restarts
                        // it. The stored values start at 0 rather than at the floor, so the first
                        // change posts no PlaySound and relies on the loop Start began.
                        if (voltageSpring == MOTOR_MIN_PARAM_VALUE)
                            EventManager.Instance.PostEvent(m_SpringEventNames[i], EventAction.StopSound, null,  m_EmitterWheels);
                        else
                        {
                            if (m_VoltageSprings[i] == MOTOR_MIN_PARAM_VALUE)
                                EventManager.Instance.PostEvent(m_SpringEventNames[i], EventAction.PlaySound, null,  m_EmitterWheels);
                        }

                        m_VoltageSprings[i] = voltageSpring;
                    }

                    // Press is the mean of the doubled RPM over the level's wheel count, clamped
                    // like accel.
                    float speedSpring = Mathf.Clamp(speedSprings[i] / m_LevelCount[i], MOTOR_MIN_PARAM_VALUE, MOTOR_MAX_PARAM_VALUE);
                    if (m_SpeedSprings[i] != speedSpring)
                    {
                        EventManager.Instance.SetParameter(m_SpringEventNames[i], FabricAudio.press, speedSpring, m_EmitterWheels);
                        m_SpeedSprings[i] = speedSpring;
                    }

                    anySpringPlayed = true;
                }
            }
        
            // Pistons audio
            if (m_GroundedWheels != m_GroundedWheelsPrev)
            {
                // Only landings play the piston sound; a drop in grounded wheels just updates the
                // stored count.
                if (m_GroundedWheels > m_GroundedWheelsPrev)
                {
                    float voltageToPistonMultiplier = 0f;
                    // The first wheel's rigidbody supplies the mass, and remote players are
                    // skipped.
                    if (m_Wheels[0].GetAttachedRigidbody() != null && m_Wheels[0].isRemotePlayer == false)
                    {
                        // Force grows with the number of wheels that landed, capped at four. Mass
                        // 1500 gives 1500 / 3000 = 0.5, and two landed wheels give 0.25 * 2 = 0.5,
                        // so the force is 0.25.
                        float forceMultiplier = 0.25f * Mathf.Clamp((float)(m_GroundedWheels - m_GroundedWheelsPrev), 1f, 4f);
                      
                        voltageToPistonMultiplier = Mathf.Clamp(m_Wheels[0].GetAttachedRigidbody().mass / 3000f, 0.1f, 0.95f) * forceMultiplier;

                        EventManager.Instance.SetParameter(m_PistonsEventName, FabricAudio.RidgeLevel, Mathf.Clamp(voltage, 0f, 0.95f), m_EmitterWheels);
                        EventManager.Instance.SetParameter(m_PistonsEventName, FabricAudio.force, voltageToPistonMultiplier, m_EmitterWheels);
                        EventManager.Instance.PostEvent(m_PistonsEventName, EventAction.PlaySound, null,  m_EmitterWheels);
                    }
                }

                m_GroundedWheelsPrev = m_GroundedWheels;
            }

            // Values are compared exactly, so any change at all resends the parameter.
            if (m_Voltage != voltage)
            {
                EventManager.Instance.SetParameter(m_WheelsEventName, FabricAudio.accel, voltage, m_EmitterWheels);
                m_Voltage = voltage;
            }

            if (m_Slip != totalSlip)
            {
                EventManager.Instance.SetParameter(m_WheelsEventName, FabricAudio.IntensityChanger, totalSlip, m_EmitterWheels);
                m_Slip = totalSlip;
            }

            if (m_PistonSlip != totalPistonSlip)
            {
                EventManager.Instance.SetParameter(m_WheelsEventName, FabricAudio.PistonSlip, totalPistonSlip, m_EmitterWheels);
                m_PistonSlip = totalPistonSlip;
            }
        }
        else
        {
            // Subtracting Time.deltaTime keeps the refresh interval in seconds, whatever the frame
            // rate.
            m_UpdateRate -= Time.deltaTime;
        }
    }

    /// <summary>
    /// Stops the wheel loop and each spring loop that Start may have begun, and sends nothing once
    /// the event manager is gone.
    /// </summary>
    private void OnDisable()
    {
        if (m_Initialized)
        {
            if (EventManager.Instance == null)
            {
                return;
            }

            if (m_InitializedEmitters)
            {
                EventManager.Instance.PostEvent(m_WheelsEventName, EventAction.StopSound, null,  m_EmitterWheels);
            }

            for (int i = 0; i < m_SpringEventNames.Length; i++)
            {
                if (m_LevelCount[i] > 0)
                {
                    EventManager.Instance.PostEvent(m_SpringEventNames[i], EventAction.StopSound, null,  m_EmitterWheels);
                }
            }
        }
    }

    /// <summary>
    /// Mirrors OnDisable, restarting the same loops when the component is re-enabled after Start.
    /// </summary>
    private void OnEnable()
    {
        if (m_Initialized)
        {
            if (EventManager.Instance == null)
            {
                return;
            }

            if (m_InitializedEmitters)
            {
                EventManager.Instance.PostEvent(m_WheelsEventName, EventAction.PlaySound, null,  m_EmitterWheels);
            }

            for (int i = 0; i < m_SpringEventNames.Length; i++)
            {
                if (m_LevelCount[i] > 0)
                {
                    EventManager.Instance.PostEvent(m_SpringEventNames[i], EventAction.PlaySound, null,  m_EmitterWheels);
                }
            }
        }
    }

    /// <summary>
    /// Assigns the wheel, piston and six spring event names that every other method posts.
    /// </summary>
    private void InitializeAudioPhases()
    {
        m_WheelsEventName = "Enj_Motor_Wheels";
        m_PistonsEventName = "Enj_Slap_Ring";

        m_SpringEventNames[0] = "LVL1_Spring";
        m_SpringEventNames[1] = "LVL2_Spring";
        m_SpringEventNames[2] = "LVL3_Spring";
        m_SpringEventNames[3] = "LVL4_Spring";
        m_SpringEventNames[4] = "LVL5_Spring";
        m_SpringEventNames[5] = "LVL6_Spring";
    }
}
