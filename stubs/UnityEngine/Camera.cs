// Stand-in for the Unity engine's Camera: holds its settings, projects world points to the screen and screen points to rays; nothing is rendered.
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Camera : Behaviour
    {
        public bool orthographic;
        public float depth;
        public float orthographicSize = 5f;
        public float fieldOfView = 60f;
        public Rect rect = new Rect(0f, 0f, 1f, 1f);

        // The first enabled camera tagged MainCamera.
        public static Camera main
        {
            get
            {
                foreach (Camera camera in allCameras)
                {
                    if (camera.gameObject.tag == "MainCamera")
                    {
                        return camera;
                    }
                }
                return null;
            }
        }

        // Pixels from the screen's bottom left corner; z is the distance in front of the camera.
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            float width = rect.width * Screen.width;
            float height = rect.height * Screen.height;
            float halfHeight = orthographic ? orthographicSize : local.z * Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
            float halfWidth = halfHeight * width / height;
            return new Vector3(rect.x * Screen.width + (local.x / halfWidth + 1f) * 0.5f * width,
                rect.y * Screen.height + (local.y / halfHeight + 1f) * 0.5f * height, local.z);
        }

        // From 0 to 1 across the camera's view; z is the distance in front of the camera.
        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            Vector3 screen = WorldToScreenPoint(position);
            return new Vector3((screen.x / Screen.width - rect.x) / rect.width, (screen.y / Screen.height - rect.y) / rect.height, screen.z);
        }

        // The ray from the camera through a screen point (pixels from the bottom left).
        public Ray ScreenPointToRay(Vector3 position)
        {
            float width = rect.width * Screen.width;
            float height = rect.height * Screen.height;
            float x = (position.x - rect.x * Screen.width) / width * 2f - 1f;
            float y = (position.y - rect.y * Screen.height) / height * 2f - 1f;
            if (orthographic)
            {
                Vector3 offset = new Vector3(x * orthographicSize * width / height, y * orthographicSize, 0f);
                return new Ray(transform.position + transform.rotation * offset, transform.forward);
            }
            float halfHeight = Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
            Vector3 direction = new Vector3(x * halfHeight * width / height, y * halfHeight, 1f);
            return new Ray(transform.position, transform.rotation * direction);
        }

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
