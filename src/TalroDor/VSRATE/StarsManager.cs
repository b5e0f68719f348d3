/*
 * Star rating display: every star starts transparent, and clicking star num makes stars 0 to num
 * opaque and the rest transparent, then raises onNewratingEvent with num.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace TalroDor.VSRATE
{
    public class StarsManager : MonoBehaviour
    {
        public delegate void OnNewratingEventHandler(int index);
        public static event OnNewratingEventHandler onNewratingEvent;

        public GameObject[] stars;
        private void Awake()
        {
            for (int i = 0; i < stars.Length; ++i)
            {
                SetColorAlpha(stars[i], 0f);
            }
        }
        /// <summary>
        /// num is zero-based and must be below stars.Length: with five stars, num 2 lights stars 0
        /// to 2, clears 3 and 4, and reports 2.
        /// </summary>
        public void OnClicked(int num)
        {
            for (int i = 0; i <= num; ++i)
            {
                SetColorAlpha(stars[i], 1f);
            }

            for (int j = num + 1; j < stars.Length; ++j)
            {
                SetColorAlpha(stars[j], 0f);
            }
            
            if (onNewratingEvent != null)
            {
                onNewratingEvent(num);
            }
        }

        void SetColorAlpha(GameObject obj, float alpha)
        {
            // Color is a struct, so the changed copy has to be written back to the Image.
            Color col = obj.GetComponent<Image>().color;
            col.a = alpha;
            obj.GetComponent<Image>().color = col;
        }
       
    }
}
