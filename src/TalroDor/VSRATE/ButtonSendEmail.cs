/*
 * UI button handler that starts the rate-us email.
 */
using UnityEngine;

namespace TalroDor.VSRATE
{
    public class ButtonSendEmail : MonoBehaviour
    {
        public void OnClikedSendEmail()
        {
            RateUsManager.SendEmail();
        }
    }
}
