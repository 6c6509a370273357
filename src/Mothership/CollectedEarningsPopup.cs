/*
 * A popup that shows the counts and earnings from sales and rentals. Show writes the four values
 * into their labels and then activates the popup, and Hide deactivates it.
 */
using UnityEngine;

namespace Mothership
{
    public class CollectedEarningsPopup : MonoBehaviour
    {
        public UILabel salesCountLabel;

        public UILabel salesEarningsLabel;

        public UILabel rentalCountLabel;

        public UILabel rentalEarningsLabel;

        public void Show(uint buyCount, uint rentCount, uint buyProfit, uint rentProfit)
        {
            // "#,0" groups thousands using the current culture, e.g. 1234567 gives "1,234,567", and
            // prints 0 as "0".
            salesCountLabel.text = buyCount.ToString("#,0");
            salesEarningsLabel.text = buyProfit.ToString("#,0");
            rentalCountLabel.text = rentCount.ToString("#,0");
            rentalEarningsLabel.text = rentProfit.ToString("#,0");
            // The labels are filled before activation, so the popup never shows stale numbers.
            gameObject.SetActive(true);
        }

        public void Hide()
        {
            gameObject.SetActive(false);
        }
    }
}
