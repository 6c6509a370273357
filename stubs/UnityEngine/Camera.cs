// Stand-in for the Unity engine's Camera: holds its settings; nothing is rendered.
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Camera : Behaviour
    {
        public bool orthographic;
        public float depth;

        public static Camera[] allCameras
        {
            get
            {
                var cameras = new List<Camera>();
                foreach (GameObject go in EngineLoop.objects)
                {
                    Camera camera = go.GetComponent<Camera>();
                    if (camera != null && camera.isActiveAndEnabled)
                    {
                        cameras.Add(camera);
                    }
                }
                return cameras.ToArray();
            }
        }
    }
}
