using System.Collections.Generic;
using Svelto.IoC;
using UnityEngine;

/// <summary>
/// The HUD's crosshair widget: the parts of the nano beam's crosshair, and the crosshairs made for
/// it, which it updates each frame. Once the robots are loaded, each nano beam of the local
/// player's robot gets a crosshair of the nano beam's prefab.
/// </summary>
internal sealed class CrosshairWidget : MonoBehaviour, IInjectionAware
{
    private const int LocalMachine = 0;

    public NanoBeamCrosshairInfo NanoBeamCrosshair = new NanoBeamCrosshairInfo();
    public GameObject NanoBeamCrosshairPrefab;

    private readonly List<WeaponCrosshair> _crosshairs = new List<WeaponCrosshair>();

    [Inject]
    internal MachineModelLoader Loader { private get; set; }

    void IInjectionAware.OnDependenciesInjected()
    {
        Loader.AddLoadedListener(OnLoaded);
    }

    internal void Add(WeaponCrosshair crosshair)
    {
        _crosshairs.Add(crosshair);
    }

    private void OnLoaded()
    {
        foreach (Simulation.NanoBeam beam in Loader.GetMachine(LocalMachine).Spawned[0].Root.GetComponentsInChildren<Simulation.NanoBeam>(true))
        {
            new NanoBeamCrosshairView(NanoBeamCrosshairPrefab, beam.transform.parent.gameObject, new CrosshairSpreadStepChecker(), this);
        }
    }

    private void Update()
    {
        foreach (WeaponCrosshair crosshair in _crosshairs)
        {
            crosshair.UpdateCrosshair();
        }
    }
}
