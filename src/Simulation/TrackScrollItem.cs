using System.Collections.Generic;
using UnityEngine;

namespace Simulation
{
    /// <summary>
    /// A track's scrolling texture: the radius its speed is read against (the largest wheel's), the recent rpm it is
    /// averaged over and how far it has scrolled.
    /// </summary>
    [System.Serializable]
    public sealed class TrackScrollItem
    {
        public float radius;
        public float scrollScale = 1f;
        public float scrollAmount;
        public int numberFramesToAvg = 5;
        public Queue<float> pastRPM = new Queue<float>();
        public Material scrollingMaterial;

        public void InitScrolling()
        {
            pastRPM.Clear();
            scrollAmount = 0f;
        }

        public void AddWheelRadius(float wheelRadius)
        {
            radius = Mathf.Max(radius, wheelRadius);
        }
    }
}
