/*
 * RateUsManager holds the rate-us window and the store and mail addresses. Its static calls show
 * or hide the window and open either address. Awake stores the instance every static call reads,
 * so none of them works before a RateUsManager has awakened.
 */
using UnityEngine;

namespace TalroDor.VSRATE
{
    /// <summary>
    /// The rate-us window, with the store and mail addresses that its buttons open.
    /// </summary>
    public class RateUsManager : MonoBehaviour
    {
        public GameObject window;
        public string storeURL;
        public string email;

        static RateUsManager instance;

        private void Awake()
        {
            instance = this;
        }

        public static void ShowRateUs(bool show)
        {
            // ShowRateUsMessage and HideRateUsWindows both route through this call.
            // RateUsIsVisible reads the same window's activeSelf.
            instance.window.SetActive(show);
        }

        public static bool RateUsIsVisible()
        {
            return instance.window.activeSelf;
        }

        public static void ShowRateUsMessage()
        {
            ShowRateUs(true);
        }

        public static void HideRateUsWindows()
        {
            ShowRateUs(false);
        }

        public static void OpenRateUsURL()
        {
            Application.OpenURL(instance.storeURL);
        }

        public static void SendEmail()
        {
            // The mailto: prefix turns the stored address into a mail link for OpenURL.
            Application.OpenURL("mailto:" + instance.email);
        }
    }
}
