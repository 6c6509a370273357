namespace Simulation
{
    /// <summary>
    /// When a robot counts as in view: the viewport margins to find and to lose it, the camera
    /// distances under which it stays active, and the distance past which it never is.
    /// </summary>
    public sealed class ScriptsOnVisibilitySettings
    {
        public float findViewportTolerance = 0.2f;
        public float loseViewportTolerance = 0.1f;
        public float cameraLowerInactivityDistance;
        public float cameraUpperInactivityDistance;
        public float maxCameraActivityDistance;
    }
}
