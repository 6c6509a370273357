/*
 * Registers a visibility callback with the injected LightController. When called back, it switches
 * the light, projector and lens flare on or off and posts a sound event on its GameObject.
 * Registration happens first in Start, then is repeated and undone as the component is enabled and
 * disabled. SetVisible also adds or removes it on demand.
 */
using Fabric;
using Svelto.IoC;
using UnityEngine;

namespace Simulation
{
	public class HeadLightSwitch : MonoBehaviour
	{
		public Light light;
		public Projector projector;
		public LensFlare lensFlare;

        /// <summary>
        /// Stays false until Start has run, so the OnEnable that Unity calls before the first Start
        /// does not register the callback a second time.
        /// </summary>
        bool initialized = false;

        [Inject]
        internal LightController LightController { private get; set; }
		
        void Start()
        {
            LightController.AddBooleanAction(this, OnVisibilityChanged);

            initialized = true;
        }
        
		void OnEnable()
		{
            if (initialized)
                LightController.AddBooleanAction(this, OnVisibilityChanged);
		}

		void OnDisable()
		{
            if (initialized)
                LightController.RemoveBooleanAction(this, OnVisibilityChanged);
		}

        public void SetVisible(bool inIsVisible)
        {
            if (inIsVisible)
                LightController.AddBooleanAction(this, OnVisibilityChanged);
            else
                LightController.RemoveBooleanAction(this, OnVisibilityChanged);
        }

        void OnVisibilityChanged(bool isVisible)
        {
            if (light != null)
            {
                light.enabled = isVisible;
            }

            if (projector != null)
            {
                projector.enabled = isVisible;
            }

            if (lensFlare != null)
            {
                lensFlare.enabled = isVisible;
            }

            if (gameObject != null)
            {
                EventManager.Instance.PostEvent(StringDecoder.GetString(28929701), EventAction.PlaySound, null, gameObject);
            }
        }
	}
}
