// Stand-in for the Unity engine's ParticleSystem: holds whether it plays and how often it was started; no particles are made.
namespace UnityEngine
{
    public sealed class ParticleSystem : Component
    {
        public Color startColor = Color.white;

        public bool isPlaying { get; private set; }

        public float time { get; private set; }

        // How many times Play started it (read by the host's report).
        internal int plays;

        public bool IsAlive(bool withChildren)
        {
            return isPlaying;
        }

        public void Play(bool withChildren)
        {
            isPlaying = true;
            plays++;
        }

        public void Stop(bool withChildren)
        {
            isPlaying = false;
        }

        public void Clear(bool withChildren)
        {
            time = 0f;
        }

        public void Simulate(float t, bool withChildren, bool restart)
        {
            time = restart ? t : time + t;
        }
    }
}
