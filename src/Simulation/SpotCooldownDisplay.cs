/*
 * Shows the remaining cooldown of a spot action. Start caches the Animation and subscribes
 * StartAnimation to the injected service's cooldown event. OnDestroy unsubscribes it. Each event
 * sets the time and restarts the clip, and Update counts down and writes the time to the label.
 */
using Svelto.IoC;
using UnityEngine;

// ReSharper disable once CheckNamespace
namespace Simulation
{
    public sealed class SpotCooldownDisplay : MonoBehaviour
    {
        [Inject]
        internal IBaseStateEvents SpotService
        {
            private get { return _spotService; }
            set { _spotService = value; }
        }

        public GameObject AnimationRoot;
        public string CooldownAnimation = string.Empty;
        public UILabel TimeLabel;

        void Start()
        {
            // Cache component on start so we can play nice with hidden gameobjects.
            _animationComponent = AnimationRoot.GetComponent<Animation>();
            Subscribe();
        }

        void OnDestroy()
        {
            Unsubscribe();
        }

        void Update()
        {
            // Once the time drops below zero, the label is cleared once and Update does nothing
            // more until the next event.
            if (_cooldown > 0)
            {
                _cooldown -= Time.deltaTime;

                if (_cooldown < 0)
                {
                    TimeLabel.text = string.Empty;
                }
                else
                {
                    TimeLabel.text = _cooldown.ToString(StringDecoder.GetString(28928867));
                }
            }
        }

        void StartAnimation(float time)
        {
            _cooldown = time;
            _animationComponent.Play(CooldownAnimation);
            // Play then Rewind restarts the clip from its start even if it is already playing.
            _animationComponent.Rewind();
        }

        void Subscribe()
        {
            SpotService.AddStartCooldownListener(StartAnimation);
        }

        void Unsubscribe()
        {
            // Removes the same method group that was added, so the delegate matches and is taken
            // off the event.
            SpotService.RemoveStartCooldownListener(StartAnimation);
        }

        float _cooldown = 0f;
        Animation _animationComponent;
        IBaseStateEvents _spotService;
    }
}
