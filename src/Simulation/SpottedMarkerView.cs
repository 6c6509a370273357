/*
 * Fades a spotted marker label. Once dependencies are injected, the view registers itself with the
 * spot service. Show makes the label opaque and enables the component, and Hide sets it
 * transparent and disables it at once. While enabled, Update lowers alpha linearly so the fade
 * takes timeToLive seconds.
 */
using Fabric;
using Simulation.Hardware.Weapons;
using Svelto.IoC;
using UnityEngine;

// ReSharper disable once CheckNamespace
namespace Simulation
{
    public class SpottedMarkerView : MonoBehaviour, IInjectionAware
    {
        public UILabel Marker;

        [Inject]
        internal IBaseStateEvents SpotService
        {
            private get { return _spotService; }
            set { _spotService = value; }
        }

        void IInjectionAware.OnDependenciesInjected()
        {
            SpotService.SetSpottedMarkerView(this);
        }

        public void Show(float timeToLive)
        {
            enabled = true;

            var color = Marker.color;
            color.a = 1.0f;
            Marker.color = color;

            _timeToLive = timeToLive;
        }

        public void Hide()
        {
            var color = Marker.color;
            color.a = 0f;
            Marker.color = color;

            enabled = false;
        }

        void Update()
        {
            Color c = Marker.color;
            // Alpha drops by deltaTime / timeToLive each frame, e.g. with 2 seconds at 60 fps,
            // about 0.0083 per frame.
            c.a -= Time.deltaTime / _timeToLive;

            if (c.a < 0)
            {
                c.a = 0f;
                // Disabling stops Update until Show enables the component again.
                enabled = false; 
            }

            Marker.color = c;
        }

        #region Variables

        float _timeToLive;
        IBaseStateEvents _spotService;

        #endregion
    }
}
