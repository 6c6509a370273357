/*
 * Animates one machine part between a damaged look and a repaired look. StartDarken collects each
 * material with the fader property, sets it to the part's health fraction and prepares a routine
 * that raises it to 1. StartRepair instead prepares a routine that raises the cube's health to its
 * maximum through the health controller. One of these calls must come before PlayRepairAnimation,
 * which runs the prepared routine. InstantDamage and InstantRepair jump to the start or end state,
 * and a routine that finishes destroys this component.
 */
using UnityEngine;
using Svelto.Tasks;
using System.Collections;
using System.Collections.Generic;
using System;

public class MachinePartDarkener : MonoBehaviour
{
    /// <summary>
    /// Caps the starting fade, so even a nearly healthy part begins visibly darkened.
    /// </summary>
    public const float MAX_HEALTH_PERCENT = 0.8f;

    private MachineHealthController m_DamageManager;
    /// <summary>
    /// True after StartRepair; it chooses between the health path and the material path in
    /// InstantDamage and InstantRepair.
    /// </summary>
    private bool m_LiveCubeHierarchy;
    public Action OnMachinePartDarkenerDestroyed = delegate { };

    private float m_Percentage;
    private List<Transform> m_DestroyedParts;
    private List<Material> m_AllDestroyableMaterials;
    private float m_ValueToAdd;
    private float m_AnimationTime;
    private float m_CurrentAnimationTime;
    private ITaskRoutine m_TaskRoutine;

    private BuffEntity m_CubeData;
    private int m_PreviousHealth;

    /// <summary>
    /// Creates the list here so the material loops in InstantDamage and InstantRepair run over an
    /// empty list when StartDarken never ran.
    /// </summary>
    public MachinePartDarkener()
    {
        m_AllDestroyableMaterials = new List<Material>();
    }

    internal void StartDarken(float animationTime, BuffEntity cubeData)
    {
        m_AnimationTime = animationTime;
        // For example, health 50 of 200 gives 0.25, while 180 of 200 gives 0.9, which is capped to
        // 0.8.
        m_Percentage = Math.Min(cubeData.Health / (float)cubeData.CubeMaxHealth, MachinePartDarkener.MAX_HEALTH_PERCENT);
        m_DestroyedParts = new List<Transform>();
        Renderer[] renderers = GetComponentsInChildren<Renderer>();
        foreach (Renderer render in renderers)
        {
            // Renderer.materials returns this renderer's own material instances, so fading them
            // leaves shared materials untouched.
            foreach (var material in render.materials)
            {
                if (material.HasProperty(GameView.FaderPropertyName))
                {
                    m_AllDestroyableMaterials.Add(material);
                    material.SetFloat(GameView.FaderPropertyName, m_Percentage);
                }
            }

            if (!WasRemovedFromHierarchy(render))
                m_DestroyedParts.Add(render.transform);
        }

        ParticleSystem[] particleSystems = GetComponentsInChildren<ParticleSystem>();
        foreach (ParticleSystem ps in particleSystems)
        {
            Destroy(ps);
        }

        // Only prepares the routine; PlayRepairAnimation starts it.
        m_TaskRoutine = TaskRunner.Instance.AllocateNewTask().SetEnumeratorProvider(DarkenRoutine);
    }

    internal void StartRepair(float animationTime, BuffEntity cubeData, MachineHealthController machineDamageManager)
    {
        m_AnimationTime = animationTime;
        m_CubeData = cubeData;
        m_PreviousHealth = m_CubeData.Health;
        m_DamageManager = machineDamageManager;
        m_LiveCubeHierarchy = true;

        m_TaskRoutine = TaskRunner.Instance.AllocateNewTask().SetEnumeratorProvider(RepairRoutine);
    }

    /// <summary>
    /// Climbs the parents until it reaches this transform or a parent with a MeshRenderer. It
    /// returns false only when this transform is reached first.
    /// </summary>
    private bool WasRemovedFromHierarchy(Renderer renderer)
    {
        Transform parent = renderer.gameObject.transform.parent;
        while (parent != null)
        {
            if (parent == transform)
            {
                break;
            }

            MeshRenderer meshRenderer = parent.GetComponent<MeshRenderer>();
            if (meshRenderer != null)
            {
                break;
            }

            parent = parent.gameObject.transform.parent;
        }

        return parent != transform;
    }

    public void InstantDamage()
    {
        if (m_TaskRoutine != null)
        {
            m_TaskRoutine.Stop();
            m_TaskRoutine = null;
        }

        if (m_LiveCubeHierarchy)
        {
            // Live cubes jump straight back to the health they had when the repair started.
            m_CubeData.Health = m_PreviousHealth;
            m_DamageManager.ApplyDamage(m_CubeData);
        }
        else
        {
            foreach (Material m in m_AllDestroyableMaterials)
            {
                m.SetFloat(GameView.FaderPropertyName, m_Percentage);
            }
        }
    }

    public void InstantRepair()
    {
        if (m_LiveCubeHierarchy)
        {
            m_CubeData.Health = m_CubeData.CubeMaxHealth;
            m_DamageManager.ApplyDamage(m_CubeData);
        }
        else
        {
            foreach (Material m in m_AllDestroyableMaterials)
            {
                m.SetFloat(GameView.FaderPropertyName, 1f);
            }
        }

        // Setting the elapsed time to the full duration makes a running routine leave its loop on
        // its next step, apply the final state and destroy this component.
        m_CurrentAnimationTime = m_AnimationTime;
    }

    /// <summary>
    /// True once a start call has prepared the routine, even if it has not run yet; InstantDamage
    /// and OnDestroy make it false again.
    /// </summary>
    public bool HasAnimationStarted()
    {
        return m_TaskRoutine != null;
    }

    public void PlayRepairAnimation()
    {
        // Requires StartDarken or StartRepair first, since m_TaskRoutine is null until one of them
        // runs.
        m_CurrentAnimationTime = 0;
        m_TaskRoutine.Start();
    }

    IEnumerator RepairRoutine()
    {
        while ((m_CurrentAnimationTime += Time.deltaTime) < m_AnimationTime)
        {
            // Health is interpolated and truncated to an int: from 40 toward 100, halfway gives
            // 70.
            m_CubeData.Health = (int)Mathf.Lerp(m_PreviousHealth, m_CubeData.CubeMaxHealth, m_CurrentAnimationTime / m_AnimationTime);

            m_DamageManager.ApplyDamage(m_CubeData);
            yield return null;
        }

        m_CubeData.Health = m_CubeData.CubeMaxHealth;
        m_DamageManager.ApplyDamage(m_CubeData);

        Destroy(this);
    }

    IEnumerator DarkenRoutine()
    {
        while ((m_CurrentAnimationTime += Time.deltaTime) < m_AnimationTime)
        {
            // From a starting fade of 0.25, halfway gives 0.25 + 0.5 * 0.75 = 0.625.
            m_ValueToAdd = (m_CurrentAnimationTime / m_AnimationTime) * (1f - m_Percentage);
            foreach (Material m in m_AllDestroyableMaterials)
            {
                m.SetFloat(GameView.FaderPropertyName, m_Percentage + m_ValueToAdd);
            }

            yield return null;
        }

        m_ValueToAdd = 1f - m_Percentage;
        foreach (Material m in m_AllDestroyableMaterials)
        {
            m.SetFloat(GameView.FaderPropertyName, 1f);
        }

        UnityEngine.Object.Destroy(this);
    }

    /// <summary>
    /// Notifies listeners and stops the routine, so destroying the component in mid-animation halts
    /// it.
    /// </summary>
    private void OnDestroy()
    {
        OnMachinePartDarkenerDestroyed();

        if (m_TaskRoutine != null)
        {
            m_TaskRoutine.Stop();
            m_TaskRoutine = null;
        }
    }
}
