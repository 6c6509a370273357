using UnityEngine;

namespace Mothership
{
    /// <summary>
    /// The build mode's view: the mouse turns it, the crosshair at the screen's centre.
    /// </summary>
    internal sealed class BuildModeCamera : MonoBehaviour
    {
        public float degreesPerSecond = 90f;

        private void Update()
        {
            Vector3 angles = transform.eulerAngles;
            angles.y += Input.GetAxis("Mouse X") * degreesPerSecond * Time.deltaTime;
            angles.x -= Input.GetAxis("Mouse Y") * degreesPerSecond * Time.deltaTime;
            transform.rotation = Quaternion.Euler(angles);
        }
    }
}
