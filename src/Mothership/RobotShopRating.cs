using UnityEngine;

namespace Mothership
{
    /// <summary>
    /// A shop robot's rating, shown as a number of stars out of five.
    /// </summary>
    public sealed class RobotShopRating : MonoBehaviour
    {
        public UILabel label;

        public void Set(float rating)
        {
            label.text = rating.ToString("0.0", System.Globalization.CultureInfo.InvariantCulture) + " / 5";
        }
    }
}
