/*
 * Links a ShieldController to the scene. Once dependencies are injected, it builds the controller
 * and starts it with the injected services, then forwards enable, disable and destroy to it. Start
 * collects the child materials that use the electroplate shader, and UpdateShields writes a
 * percentage into their glow properties. The component also posts Fabric sound events for the
 * alert and recharge sounds, runs the callbacks added through AddUpdateCallback on every Update,
 * and scales the charging-disabled time on level up.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ElectroplateCube : MonoBehaviour, IInjectionAware, IOverclockerLeveling
{
    #region Public Members

    public float chargingDisabledTime = 10;
    public float rechargeTime = 2;
    public float glowMaxValue = 5;
    public float blipSpeedMaxValue = 0.5f;

    public float outlineMaxGlow = 1f;

    public const string SHIELD_GLOW_SHADER_NAME = "Robocraft/Component/Electroplate";

    public void LevelUp(OverclockerLevelData levelUpData)
    {
        // Scales from the value stored in Awake rather than the current one, so repeated level-ups
        // don't compound; an original of 10 with a factor of 0.8 gives 8 each time.
        chargingDisabledTime = originalTime_ * levelUpData.electroplateRechargeTime;
        shieldController_.LevelUp(levelUpData);
    }

    #endregion

    #region Private Members

    private ShieldController shieldController_;

    private List<Material> shieldMaterials_;

    private Vector4 glowProperties_;

    private float originalTime_;

    /// <summary>
    /// Starts as an empty delegate that stays in the chain after any removal, so Update can invoke
    /// it without a null check.
    /// </summary>
    private Action customUpdate_ = () => { };

    #endregion

    internal void AddUpdateCallback(Action callback)
    {
        customUpdate_ += callback;
    }

    internal void RemoveUpdateCallback(Action callback)
    {
        customUpdate_ -= callback;
    }

    #region Dependencies

    void IInjectionAware.OnDependenciesInjected()
    {
        // The controller is built here rather than in Awake because OnStart needs the injected
        // services.
        shieldController_ = new ShieldController(this);
        shieldController_.OnStart(Events, Status, Actors, Shields, Buffs);
    }

    [Svelto.IoC.Inject]
    internal GameEventBus Events { private get; set; }

    [Svelto.IoC.Inject]
    internal BaseStatus Status { private get; set; }

    [Svelto.IoC.Inject]
    internal ActorIndexer Actors { private get; set; }

    [Svelto.IoC.Inject]
    internal IDependencySource Shields { private get; set; }

    [Svelto.IoC.Inject]
    internal IBuffsReceiver Buffs { private get; set; }

    #endregion


    #region Unity

    private void Awake()
    {
        shieldMaterials_ = new List<Material>();

        // Captures the inspector value before any LevelUp changes it.
        originalTime_ = chargingDisabledTime;
    }

    private void OnDestroy()
    {
        if (shieldController_ != null)
        {
            shieldController_.OnDestroy();
            shieldController_ = null;
        }
    }

    /// <summary>
    /// OnEnable and OnDisable can run before injection, when the controller does not exist yet.
    /// </summary>
    private void OnEnable()
    {
        if (shieldController_ != null)
        {
            shieldController_.OnEnable();
        }
    }

    private void OnDisable()
    {
        if (shieldController_ != null)
        {
            shieldController_.OnDisable();
        }
    }

    private void Start()
    {
        // Passing true also includes inactive children. Reading renderer.materials gives this
        // renderer its own material instances, so later SetFloat calls affect only this object.
        Renderer[] renderers = GetComponentsInChildren<Renderer>(true);
        foreach (Renderer renderer in renderers)
        {
            foreach (Material mat in renderer.materials)
            {
                // This literal matches SHIELD_GLOW_SHADER_NAME.
                if (mat.shader.name == "Robocraft/Component/Electroplate")
                {
                    shieldMaterials_.Add(mat);
                }
            }
        }
    }

    void Update()
    {
        customUpdate_();
    }

    #endregion

    #region Sound

    public void PlayZeroShieldWarningLoop()
    {
        Fabric.EventManager.Instance.PostEvent("Electroplate/Alert",Fabric.EventAction.PlaySound, null, gameObject);    
    }

    public void StopZeroShieldWarningLoop()
    {
        Fabric.EventManager.Instance.PostEvent("Electroplate/Alert",Fabric.EventAction.StopSound, null, gameObject);    
    }

    public void PlayZeroShieldsSound()
    {
        Fabric.EventManager.Instance.PostEvent("Electroplate/ZeroShields",Fabric.EventAction.PlaySound, null, gameObject);
    }

    public void PlayZeroShieldsSoundFeedback()
    {
        Fabric.EventManager.Instance.PostEvent("OnHitFeedback/Electroplate/ZeroShields",Fabric.EventAction.PlaySound, null, gameObject);
    }

    public void StopRechargingSound()
    {
        Fabric.EventManager.Instance.PostEvent("Electroplate/Recharge",Fabric.EventAction.StopSound, null, gameObject);
    }
    
    public void StartRechargingSound()
    {
        Fabric.EventManager.Instance.PostEvent("Electroplate/Recharge",Fabric.EventAction.PlaySound, null, gameObject);
    }

    #endregion

    public void UpdateShields(float percent)
    {
        
        // Only y is ever written, so x, z and w stay zero; with percent 0.5 and blipSpeedMaxValue
        // 0.5, y is 0.25. Before Start has filled the list, the loop does nothing.
        glowProperties_.y = percent * blipSpeedMaxValue;
        
        for (int i = 0; i < shieldMaterials_.Count; i++)
        {
            shieldMaterials_[i].SetFloat("_MasterGlow", percent);
            shieldMaterials_[i].SetVector("_GlowProps", glowProperties_);
        }
    }

    
}
