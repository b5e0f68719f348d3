/*
 * Toggles the rate-us window on click, and refreshes its label every frame to match whether that
 * window is visible.
 */
using UnityEngine;
using UnityEngine.UI;

namespace TalroDor.VSRATE
{
    public class ButtonShowRatingWindows : MonoBehaviour
    {
        public Text text;

        private void Update()
        {
            SetText();
        }

        public void OnClicked()
        {
            // Inverts the current visibility, so each click toggles it.
            RateUsManager.ShowRateUs(!RateUsManager.RateUsIsVisible());
        }

        void SetText()
        {
            if (RateUsManager.RateUsIsVisible())
            {
                text.text = "Hide Rating Windows";
            }
            else
            {
                text.text = "Show Rating Windows";
            }
        }

    }
}
