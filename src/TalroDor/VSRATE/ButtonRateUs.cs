/*
 * UI button handler that opens the rate-us link.
 */
using UnityEngine;

namespace TalroDor.VSRATE
{
    public class ButtonRateUs : MonoBehaviour
    {
        public void OnClikedRateUs()
        {
            RateUsManager.OpenRateUsURL();
        }

      
    }
}
