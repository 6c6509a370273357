// Stand-in for the Unity engine's Time: a fixed step of 20 ms a frame, with one FixedUpdate a frame.
namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; private set; }

        public static float fixedDeltaTime { get; set; } = 0.02f;

        public static float time { get; private set; }

        public static float realtimeSinceStartup
        {
            get { return time; }
        }

        public static int frameCount { get; private set; }

        // A new run of the program starts the clock again.
        internal static void Reset()
        {
            time = 0f;
            frameCount = 0;
        }

        internal static void Advance()
        {
            deltaTime = fixedDeltaTime;
            time += deltaTime;
            frameCount++;
        }
    }
}
