/*
 * UI button handler that hides the rate-us window.
 */
using UnityEngine;

namespace TalroDor.VSRATE
{
    public class ButtonClose : MonoBehaviour
    {
        public void OnClickedClose()
        {
            RateUsManager.HideRateUsWindows();
        }


    }
}
