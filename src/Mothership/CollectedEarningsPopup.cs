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
            // "#,#" groups thousands using the current culture, e.g. 1234567 gives "1,234,567". A
            // value of 0 prints as an empty label, not "0".
            salesCountLabel.text = buyCount.ToString("#,#");
            salesEarningsLabel.text = buyProfit.ToString("#,#");
            rentalCountLabel.text = rentCount.ToString("#,#");
            rentalEarningsLabel.text = rentProfit.ToString("#,#");
            gameObject.SetActive(true);
        }

        public void Hide()
        {
            gameObject.SetActive(false);
        }
    }
}
