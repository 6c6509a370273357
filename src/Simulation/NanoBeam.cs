using Svelto.IoC;
using UnityEngine;

namespace Simulation
{
    /// <summary>
    /// The nano beam, a weapon cube that heals: it shows the beams replayed from it, and its
    /// behaviour aims through the robots of the match.
    /// </summary>
    internal sealed class NanoBeam : BaseWeapon, IInjectionAware
    {
        [Inject]
        internal WeaponFireController BeamReplays { private get; set; }

        [Inject]
        internal PlayerSceneRegistry Players { private get; set; }

        [Inject]
        internal TargetEntryCache Machines { private get; set; }

        internal WeaponRaycast Aim { get; private set; }

        void IInjectionAware.OnDependenciesInjected()
        {
            Aim = new WeaponRaycast(Players, Machines);
            BeamReplays.AddBeamListener(OnBeam);
        }

        protected override WeaponBehaviour CreateBehaviour()
        {
            return new NanoBeamWeapon(this);
        }

        private void OnBeam(BeamSource source, ShotInfo shot, Vector3 target)
        {
            if (source == GetWeaponBehaviour())
            {
                ((NanoBeamWeapon)source).ShowBeam(shot, target);
            }
        }

        private void OnDestroy()
        {
            if (BeamReplays != null)
            {
                BeamReplays.RemoveBeamListener(OnBeam);
            }
        }
    }
}
